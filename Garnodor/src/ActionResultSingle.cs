/*
 * Hands out one shared ActionResult whatever view id is passed, so every view reads and clears the
 * same instance.
 */
using Garnodor.Core;

namespace Garnodor {
	public class ActionResultSingle<R, V> : ActionResultBase<R, V> {
		private readonly ActionResult<R, V> actionResultSingle;

		public ActionResultSingle() {
			actionResultSingle = new ActionResult<R, V>();
		}

		public override ActionResult<R, V> GetActionResult(string viewId) {
			return actionResultSingle;
		}

		public override void ClearAll() {
			actionResultSingle.Clear();
		}
	}
}
