/*
 * Keeps a separate ActionResult for each view id and creates one the first time an id is asked
 * for; a "Client" entry is made up front in the constructor.
 */
using System.Collections.Generic;
using Garnodor.Core;

namespace Garnodor {
	public class ActionResultMulti<R, V> : ActionResultBase<R, V> {
		private readonly Dictionary<string, ActionResult<R, V>> actionResultMulti;

		public ActionResultMulti() {
			actionResultMulti = new Dictionary<string, ActionResult<R, V>>();
			CreateId();
		}

		public override ActionResult<R, V> GetActionResult(string viewId) {
			// Adds the entry first, so the indexer below always finds the key; a null viewId
			// throws from the dictionary.
			CreateId(viewId);
			return actionResultMulti[viewId];
		}

		private void CreateId(string viewId = "Client") {
			if (!actionResultMulti.ContainsKey(viewId)) {
				actionResultMulti.Add(viewId, new ActionResult<R, V>());
			}
		}

		public override void ClearAll() {
			foreach (var actionResult in actionResultMulti.Values) {
				actionResult.Clear();
			}
		}
	}
}
