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
			clone.SetActive(activeState);
			return clone;
		}

		/// <summary>
		/// The first descendant Transform named name, searching each child's own children before
		/// the next child; null when there is none.
		/// </summary>
		public static Transform ExtFindChild(this GameObject gameObject, string name)
		{
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				Transform child = gameObject.transform.GetChild(i);
				Transform found = child.name == name ? child : child.gameObject.ExtFindChild(name);
				if (found) return found;
			}

			return null;
		}

		public static void SafeSetActive(this GameObject gameObject, bool state)
		{
			if (gameObject && gameObject.activeSelf != state) gameObject.SetActive(state);
		}

		/// <summary>
		/// The T on the same GameObject as component.
		/// </summary>
		public static T ExtGetComponent<T>(this Component component)
		{
			return component.gameObject.GetComponent<T>();
		}
	}
}
