using System.Collections.Generic;
using UnityEngine;

namespace Pelrano
{
	public static class ExtList
	{
		/// <summary>
		/// Replaces the element at index. Any index at or past Count appends instead, so the item
		/// lands at Count rather than at index. A negative index throws from RemoveAt.
		/// </summary>
		public static List<T> Set<T>(this List<T> target, T obj, int index)
		{
			if (index >= target.Count)
				target.Add(obj);
			else
			{
				target.RemoveAt(index);
				target.Insert(index, obj);
			}

			return target;
		}
		
		
		/// <summary>
		/// Gets the element at the specified index in a safe way, preventing indexing exceptions by returning a default
		/// value.
		/// </summary>
		/// <param name="source">The element to extend.</param>
		/// <param name="index">The index of the element to retrieve.</param>
		/// <param name="defaultValue">The optional default value to return when the index is out of bounds.</param>
		public static T Get<T>(this List<T> source, int index, T defaultValue = default(T))
		{
			if (index < 0 || index >= source.Count) return defaultValue;
			return source[index];
		}
	}
}
