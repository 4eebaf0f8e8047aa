using System.Collections.Generic;
using Garnodor.Core;

namespace Garnodor {
	/// <summary>
	/// Holds one ActionResult per view id, kept in the dictionary below.
	/// </summary>
	public class ActionResultMulti<R, V> : ActionResultBase<R, V> {
		private readonly Dictionary<string, ActionResult<R, V>> actionResultMulti;

		public ActionResultMulti() {
		}

		public override ActionResult<R, V> GetActionResult(string viewId) {
			return null;
		}

		/// <summary>
		/// Callers that omit the id get the "Client" entry.
		/// </summary>
		private void CreateId(string viewId = "Client") {
		}

		public override void ClearAll() {
		}
	}
}
