/*
 * Checks the Pelrano extension helpers one area per test against fixed example values: GameObject
 * search and copying, list access, numeric checks and casts, time text, texture conversion, and
 * math.
 */
using System;
using System.Collections.Generic;
using Pelrano;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        [Fact]
        public void GameObjectHelpersToggleFindAndCopy()
        {
            var host = Engine.Start();
            var root = new GameObject("Root");
            var child = new GameObject("Child");
            var grandchild = new GameObject("Grandchild");
            child.transform.SetParent(root.transform);
            grandchild.transform.SetParent(child.transform);

            Assert.Same(grandchild, root.FindChildDeep("Grandchild"));
            Assert.Null(root.FindChildDeep("Nobody"));
            root.ToggleActive();
            Assert.False(root.activeSelf);
            // The copy is active though root was just turned off, takes Unity's (Clone) suffix and
            // has its own children.
            var copy = root.InstantiateState(true);
            Assert.True(copy.activeSelf);
            Assert.Equal("Root(Clone)", copy.name);
            Assert.NotSame(grandchild, copy.FindChildDeep("Grandchild"));
        }

        [Fact]
        public void ListSetReplacesOrAppendsAndGetFallsBack()
        {
            var list = new List<int> { 1, 2 };
            // Set(5, 0) replaces index 0; index 9 is past the end, so 6 is appended without
            // padding; Set returns the list for chaining.
            list.Set(5, 0).Set(6, 9);
            Assert.Equal(new[] { 5, 2, 6 }, list);
            // An index outside the list, -1 included, gives the fallback, or 0 when none is
            // passed.
            Assert.Equal((2, -1, 0), (list.Get(1), list.Get(3, -1), list.Get(-1)));
        }

        [Fact]
        public void ObjectIsNumericAndCast()
        {
            Assert.True(3L.IsNumeric());
            Assert.False(true.IsNumeric());
            Assert.False('c'.IsNumeric());
            // The long 3L comes back as an int; a list already of the target type comes back as
            // the same object.
            Assert.Equal(3, typeof(int).Cast(3L));
            var list = new List<int>();
            Assert.Same(list, typeof(IEnumerable<int>).Cast(list));
        }

        [Fact]
        public void TimeSpanToMaxShowsTheTwoLargestUnits()
        {
            Assert.Equal("1:30", TimeSpan.FromMinutes(90).ToMax());
            // 90 minutes shows hours and minutes, 75 seconds shows minutes and seconds; the "00"
            // format pads to 01.
            Assert.Equal("1:15", TimeSpan.FromSeconds(75).ToMax());
            Assert.Equal("01:15", TimeSpan.FromSeconds(75).ToMax("00"));
        }

        [Fact]
        public void RenderTextureBecomesATextureAndASprite()
        {
            var render = new RenderTexture(2, 2, 0);
            render.SetPixel(1, 0, new Color(1, 0, 0, 1));
            var texture = render.ToTexture2D();
            Assert.Same(render, RenderTexture.active);
            Assert.Equal((2, 2), (texture.width, texture.height));
            Assert.Equal(new Color(1, 0, 0, 1), texture.GetPixel(1, 0));

            var sprite = texture.ToSprite();
            Assert.Equal((texture, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f)), (sprite.texture, sprite.rect, sprite.pivot));
        }

        [Fact]
        public void MathHelpers()
        {
            Assert.Equal(0.5f, MathFloat.Remap(10, 20, 15));
            // 55 lies halfway between the inputs 10 and 100, which map to 0.5 and 1, giving 0.75;
            // 5 halfway between 0 and 10 gives 0.25.
            Assert.Equal(0.75f, MathFloat.Remap(0, 0.5f, 1, 0, 10, 100, 55));
            Assert.Equal(0.25f, MathFloat.Remap(0, 0.5f, 1, 0, 10, 100, 5));
            // 1.5 becomes 1, and -9 wraps into 0 to 4 as 1.
            Assert.Equal((1, 1), (MathInt.LerpUnclamped(0, 3, 0.5f), MathInt.Repeat(-9, 5)));
            var point = MathVector2.GetCirclePoint(90);
            // cos of 90 degrees is not exactly 0 in float, so x is rounded.
            Assert.Equal((0f, 1f), ((float)Math.Round(point.x, 5), point.y));

            var min = new Vector3(0, 0, 0);
            var max = new Vector3(10, 20, 40);
            Assert.Equal(new Vector3(10, 0, 5), MathVector3.Clamp(new Vector3(11, -1, 5), min, max));
            Assert.Equal(new Vector3(20, 10, -4), MathVector3.LerpUnclamped(min, max, new Vector3(2, 0.5f, -0.1f)));
            Assert.Equal(new Vector3(1, 0.5f, 0), MathVector3.InverseLerp(min, max, new Vector3(15, 10, -4)));
            // (5, 10, 20) is exactly half of max, so the point is halfway from min to max.
            Assert.Equal(0.5f, MathVector3.InverseLerpFloat(min, max, new Vector3(5, 10, 20)));
        }
    }
}
