using Pelrano;
using UnityEngine;

namespace Pelrano
{
	public static class ExtGameObject
	{
		// Active or unactive the target GameObject
		public static void ToggleActive(this GameObject gameObject)
		{
			gameObject.SetActive(!gameObject.activeSelf);
		}

		/// <summary>
		/// Returns the child's GameObject, or null when ExtFindChild finds nothing.
		/// </summary>
		public static GameObject FindChildDeep(this GameObject gameObject, string name)
		{
			Transform t = gameObject.ExtFindChild(name);
			return t ? t.gameObject : null;
		}
		
		/// <summary>
		/// Instantiate copies the original's active state, and this overrides it.
		/// </summary>
		public static GameObject InstantiateState(this GameObject original, bool activeState)
		{
			GameObject clone = GameObject.Instantiate(original);
			clone.gameObject.SetActive(activeState);
			return clone;
		}
	}
}
