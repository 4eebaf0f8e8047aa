/*
 * Places Resources canvas prefabs into ordered layer containers under this object. Registration
 * subscribes ListenShowCanvas to CallCanvasShow, creates the initial layers and empties every
 * layer on scene load; unregistration removes both subscriptions. A show request grows the layers
 * if needed, instantiates the prefab under its layer, awaits CallCanvasCreated, then passes the
 * custom data to the clone's CanvasBase components.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Pelrano;
using Garnodor;

namespace Pelrano
{
	public class ManagerCanvas : BaseM
	{
		public static ActionSortedSingle<DataCanvas> CallCanvasShow;
		public static ActionSortedSingle<GameObject> CallCanvasCreated;
		private static ManagerCanvas ins;

		[SerializeField] private RectTransform layerPrefab;
		private List<RectTransform> layers = new List<RectTransform>();
		private UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> clearLayers;

		protected override bool TryRegister(bool register)
		{
			if (!base.TryRegister(register)) return false;

			if (register)
			{
				ins = this;
				CallCanvasShow += ListenShowCanvas;
				IncreaseLayers((int)CanvasLayer.Modal - (int)CanvasLayer.System + 1);

				// Destroy is deferred to the end of the frame, so indexing children while
				// destroying them still visits each one; the lambda is kept in clearLayers so it
				// can be unsubscribed.
				UnityEngine.SceneManagement.SceneManager.sceneLoaded += clearLayers = (scene, loadSceneMode) =>
				{
					foreach (var layer in layers)
					{
						for (int i = 0; i < layer.transform.childCount; i++)
						{
							GameObject.Destroy(layer.transform.GetChild(i).gameObject);
						}
					}
				};
			}
			else
			{
				CallCanvasShow -= ListenShowCanvas;
				UnityEngine.SceneManagement.SceneManager.sceneLoaded -= clearLayers;
			}

			return true;
		}

		private void IncreaseLayers(int count)
		{
			for (int i = 0; i < count; i++)
			{
				RectTransform layer = GameObject.Instantiate(layerPrefab, transform);
				// Each layer is named after the CanvasLayer value of its index; indexes past the
				// defined values print as numbers.
				layer.name = ((CanvasLayer)layers.Count).ToString();
				layer.gameObject.SetActive(true);
				layers.Add(layer);
			}
		}

		private async Task ListenShowCanvas(DataCanvas dataCanvas)
		{
			// Get returns null past the end, so the list grows to include the index: with 3 layers
			// and layerCustom 5, layers 3, 4 and 5 are added.
			if (layers.Get(dataCanvas.layerCustom) == null)
			{
				IncreaseLayers(dataCanvas.layerCustom - layers.Count + 1);
			}

			RectTransform parent = layers[dataCanvas.layerCustom];
			
			// dataCanvas.nameCanvas is relative to a Resources folder, without a file extension.
			ResourceRequest loader = Resources.LoadAsync<GameObject>($"{dataCanvas.nameCanvas}");

			await Task.Run(() => { return loader != null; });

			GameObject original = loader.asset as GameObject;
			GameObject clone = GameObject.Instantiate(original, default, Quaternion.identity, parent);

			if (CallCanvasCreated != null)
				await CallCanvasCreated.Invoke(clone);
			
			// With data, only the first CanvasBase receives it; without data, every CanvasBase
			// gets CustomData(null).
			if (clone.TryGetComponent(out CanvasBase canvas) && dataCanvas.dataCustom != null)
			{
				canvas.CustomData(dataCanvas.dataCustom);
			}
			
			else if (clone.GetComponents<CanvasBase>() is CanvasBase[] canvases && canvases.Length > 0)
			{
				foreach (var canvasBase in canvases)
				{
					canvasBase.CustomData(dataCanvas.dataCustom);
				}
			}
		}
	}
}
