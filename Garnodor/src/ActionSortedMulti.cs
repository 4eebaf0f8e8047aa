/*
 * Keeps one ActionSorted channel per view id and makes each channel the first time its id is
 * requested; when built with a default value, every channel it makes gets that value through
 * SetBuffer, including the "Client" one created in the constructor.
 */
using System.Collections.Generic;
using Garnodor.Core;

namespace Garnodor {
	public class ActionSortedMulti<V> : ActionSortedBase<V> {
		private readonly Dictionary<string, ActionSorted<V>> actionSortedMulti;

		private readonly bool hasBuffer;

		private readonly V defaultValue;

		public ActionSortedMulti() {
			actionSortedMulti = new Dictionary<string, ActionSorted<V>>();
			CreateId();
		}

		public ActionSortedMulti(V defaultValue) {
			// Both fields are set before CreateId, so the "Client" channel made here already gets
			// the buffer.
			hasBuffer = true;
			this.defaultValue = defaultValue;
			actionSortedMulti = new Dictionary<string, ActionSorted<V>>();
			CreateId();
		}

		public override ActionSorted<V> GetActionSorted(string viewId) {
			CreateId(viewId);
			return actionSortedMulti[viewId];
		}

		private void CreateId(string viewId = "Client") {
			if (actionSortedMulti.ContainsKey(viewId)) {
				return;
			}

			var actionSorted = new ActionSorted<V>();
			if (hasBuffer) {
				actionSorted.SetBuffer(defaultValue);
			}

			actionSortedMulti.Add(viewId, actionSorted);
		}

		public override void ClearAll() {
			foreach (var actionSorted in actionSortedMulti.Values) {
				actionSorted.Clear();
			}
		}
	}
}
