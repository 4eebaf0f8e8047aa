/*
 * Base for canvases shown by ManagerCanvas: takes optional custom data and destroys its GameObject
 * after yielding once.
 */
using System.Threading.Tasks;
using Pelrano;
using Garnodor;
using UnityEngine;

namespace Pelrano
{
	public abstract class CanvasBase : BaseM
	{
		public virtual void CustomData(object customData)
		{
		}

		public virtual async Task RemoveCanvas()
		{
			await Task.Yield();
			Destroy(this.gameObject);
		}
	}
}
