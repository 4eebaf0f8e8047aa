/*
 * Wraps one ActionSorted channel shared by every view id, optionally buffered with a default
 * value, with + and - to attach and detach callbacks.
 */
using Garnodor.Core;

namespace Garnodor {
	public class ActionSortedSingle<V> : ActionSortedBase<V> {
		private readonly ActionSorted<V> actionSortedSingle;

		public ActionSortedSingle() {
			actionSortedSingle = new ActionSorted<V>();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the channel exists before SetBuffer is called
		/// on it.
		/// </summary>
		public ActionSortedSingle(V defaultValue) : this() {
			actionSortedSingle.SetBuffer(defaultValue);
		}

		public override ActionSorted<V> GetActionSorted(string viewId) {
			return actionSortedSingle;
		}

		public override void ClearAll() {
			actionSortedSingle.Clear();
		}

		/// <summary>
		/// Registers call on the "Client" view at order 0, making the channel when it is still null.
		/// </summary>
		public static ActionSortedSingle<V> operator +(ActionSortedSingle<V> action, TaskDelegate<V> call) {
			action ??= new ActionSortedSingle<V>();
			action.Register(true, call);
			return action;
		}

		/// <summary>
		/// Expects a non-null action, because unlike + it does not create one.
		/// </summary>
		public static ActionSortedSingle<V> operator -(ActionSortedSingle<V> action, TaskDelegate<V> call) {
			action.Register(false, call);
			return action;
		}
	}
}
