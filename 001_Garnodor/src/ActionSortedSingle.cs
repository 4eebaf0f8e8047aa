using Garnodor.Core;

namespace Garnodor {
	/// <summary>
	/// Single-instance form of the sorted action. The view id cannot pick between instances.
	/// </summary>
	public class ActionSortedSingle<V> : ActionSortedBase<V> {
		private readonly ActionSorted<V> actionSortedSingle;

		public ActionSortedSingle() {
		}

		public ActionSortedSingle(V defaultValue) {
		}

		public override ActionSorted<V> GetActionSorted(string viewId) {
			return null;
		}

		public override void ClearAll() {
		}
	}
}
