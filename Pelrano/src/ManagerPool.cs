/*
 * Keeps inactive clones in per-prefab stacks for reuse. All static methods go through the instance
 * set at registration. Spawn pops a stored clone or instantiates one tagged with a PoolKey; Pool
 * deactivates a clone and pushes it onto its original's stack; Cache and Clear fill or empty a
 * stack. The dictionary is emptied on every scene load and unload, dropping references without
 * destroying the objects.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Pelrano
{
	public class ManagerPool : BaseM
	{
		private static bool s_canDebug;
		private static ManagerPool ins;
		
		[SerializeField] private Transform container;
		
		private readonly Dictionary<GameObject, Stack<GameObject>> dictionary = new Dictionary<GameObject, Stack<GameObject>>();
		private UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> clearOnLoad;
		private UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> clearOnUnload;

		protected override bool TryRegister(bool register)
		{
			if (!base.TryRegister(register)) return false;
			if (!register)
			{
				UnityEngine.SceneManagement.SceneManager.sceneLoaded -= clearOnLoad;
				UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= clearOnUnload;
				return true;
			}

			ins = this;
			ins.dictionary.Clear();

			// we clear all of our models queue's when the scene changes
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += clearOnLoad = delegate { dictionary.Clear(); };
			UnityEngine.SceneManagement.SceneManager.sceneUnloaded += clearOnUnload = delegate { dictionary.Clear(); };

			return true;
		}

		private Stack<GameObject> GetStack(GameObject key)
		{
			if (!dictionary.ContainsKey(key)) dictionary.Add(key, new Stack<GameObject>());
			return dictionary[key];
		}

		public static GameObject Spawn(GameObject original, [Optional] Vector3 localPos, [Optional] Quaternion localRot, [Optional] Transform parent, bool activeState = false, bool usePool = true)
		{
			if (!usePool) return InstantiateLocal();

			GameObject clone;
			Stack<GameObject> stack = ins.GetStack(original);

			while (stack.Count > 0 && stack.Peek() == null) stack.Pop();
			if (stack.Count > 0)
			{
				clone = stack.Pop();
				clone.transform.SetParent(parent);
				clone.transform.localPosition = localPos;
				clone.transform.localRotation = localRot;
			}
			else
			{
				clone = InstantiateLocal();
				// The clone's PoolKey tells Pool which original to file it under.
				clone.AddComponent<PoolKey>().original = original;
			}

			// Pooled clones come back inactive and new ones keep the original's active state, so
			// this changes it only where it differs.
			clone.SafeSetActive(activeState); //it can happen
			return clone;

			// Instantiate takes world space, so localPos and localRot are taken through the parent.
			GameObject InstantiateLocal() => GameObject.Instantiate(original, parent ? parent.TransformPoint(localPos) : localPos, parent ? parent.rotation * localRot : localRot, parent);
		}

		public static void Pool(GameObject clone, bool usePool = true)
		{
			if (!usePool) { GameObject.Destroy(clone); return; }
			clone.SetActive(false);

			Transform parent = ins.container != null ? ins.container : ins.transform;
			if (parent) clone.transform.SetParent(parent);

			// A clone without a PoolKey, such as one spawned with usePool false, fails here;
			// Contains keeps a clone pooled twice from being stored twice.
			Stack<GameObject> stack = ins.GetStack(clone.GetComponent<PoolKey>().original);
			if (!stack.Contains(clone)) stack.Push(clone);
		}

		public static void Cache(GameObject original, int amount)
		{
			List<GameObject> objs = new List<GameObject>();
			// Everything is spawned before anything is pooled: with 2 stored and amount 3, two are
			// reused, one is created, and 3 end up stored.
			for (int i = 0; i < amount; i++) objs.Add(Spawn(original));
			for (int i = 0; i < amount; i++) Pool(objs[i]);
		}

		public static void Clear(GameObject original)
		{
			if (!ins.dictionary.ContainsKey(original)) return;

			// Only stored clones are destroyed; clones currently spawned stay alive.
			Stack<GameObject> stack = ins.GetStack(original);
			while (stack.Count > 0) GameObject.Destroy(stack.Pop());
		}
	}
}
