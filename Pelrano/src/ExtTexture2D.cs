/*
 * Wraps a whole Texture2D in a Sprite with its pivot at the centre.
 */
using System.IO;
using UnityEngine;

namespace Pelrano
{
	public static class ExtTexture2D
	{
		public static Sprite ToSprite(this Texture2D value)
		{
			return Sprite.Create(value, new Rect(0f, 0f, value.width, value.height), new Vector2(0.5f, 0.5f));
		}
	}
}
