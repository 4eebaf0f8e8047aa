/*
 * Tests for ManagerPool run against a fresh Engine host per test, each adding a ManagerPool before
 * calling its static Spawn, Pool, Cache and Clear methods. They check that a pooled object comes
 * back from Spawn under the requested parent with the requested local position and active flag,
 * that Cache parks copies as children of the manager until they are spawned, that Clear destroys
 * pooled copies after a frame, and that objects spawned or returned with pooling turned off are
 * simply made and destroyed.
 */
using Pelrano;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PoolTests
    {
        [Fact]
        public void SpawnHandsBackWhatPoolTookUnderTheNewParent()
        {
            var host = Engine.Start();
            host.Add<ManagerPool>("Pool");
            var original = host.Asset("Bullet");
            var parent = host.Add<Transform>("Gun");

            // A Spawn given only the original is expected to return an inactive object, so
            // activation here depends on the flag passed in the later call.
            var first = ManagerPool.Spawn(original);
            Assert.False(first.activeSelf);
            ManagerPool.Pool(first);
            var again = ManagerPool.Spawn(original, new Vector3(1, 2, 3), default, parent, true);
            Assert.Same(first, again);
            Assert.Same(parent, again.transform.parent);
            Assert.Equal((1f, 2f, 3f, true), (again.transform.localPosition.x, again.transform.localPosition.y, again.transform.localPosition.z, again.activeSelf));
            // The reused object has left the pool, so the next Spawn has to build a new instance.
            Assert.NotSame(again, ManagerPool.Spawn(original));

            // A new instance takes the same local position as a reused one.
            parent.localPosition = new Vector3(10, 0, 0);
            var made = ManagerPool.Spawn(original, new Vector3(1, 2, 3), Quaternion.identity, parent);
            Assert.Equal((1f, 2f, 3f), (made.transform.localPosition.x, made.transform.localPosition.y, made.transform.localPosition.z));
        }

        [Fact]
        public void CacheFillsThePoolAndClearDestroysIt()
        {
            var host = Engine.Start();
            var manager = host.Add<ManagerPool>("Pool");
            var original = host.Asset("Coin");
            ManagerPool.Cache(original, 3);
            Assert.Equal(3, manager.transform.childCount);
            var cached = manager.transform.GetChild(0).gameObject;
            ManagerPool.Spawn(original);
            ManagerPool.Spawn(original);
            ManagerPool.Spawn(original);
            // Each Spawn takes one cached child, so three spawns leave the manager with none.
            Assert.Equal(0, manager.transform.childCount);

            ManagerPool.Pool(cached);
            ManagerPool.Clear(original);
            // Destruction lands only after a frame, and Unity's bool conversion then reports the
            // destroyed object as false.
            host.Frame();
            Assert.False(cached);
            Assert.NotSame(cached, ManagerPool.Spawn(original));
        }

        [Fact]
        public void WithoutPoolObjectsAreMadeAndDestroyed()
        {
            var host = Engine.Start();
            var manager = host.Add<ManagerPool>("Pool");
            var original = host.Asset("Shell");
            var clone = ManagerPool.Spawn(original, usePool: false);
            // Passing false returns the clone without parking it, so after a frame it is destroyed
            // and the manager gains no child.
            ManagerPool.Pool(clone, false);
            host.Frame();
            Assert.False(clone);
            Assert.Equal(0, manager.transform.childCount);
        }
    }
}
