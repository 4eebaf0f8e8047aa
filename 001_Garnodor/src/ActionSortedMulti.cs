using System.Collections.Generic;
using Garnodor.Core;

namespace Garnodor {
	/// <summary>
	/// Keeps one ActionSorted per view id. The flag and default value below are readonly, so only a
	/// constructor can set them.
	/// </summary>
	public class ActionSortedMulti<V> : ActionSortedBase<V> {
		private readonly Dictionary<string, ActionSorted<V>> actionSortedMulti;

		private readonly bool hasBuffer;

		private readonly V defaultValue;

		public ActionSortedMulti() {
		}

		public ActionSortedMulti(V defaultValue) {
		}

		public override ActionSorted<V> GetActionSorted(string viewId) {
			return null;
		}

		/// <summary>
		/// An omitted id means "Client".
		/// </summary>
		private void CreateId(string viewId = "Client") {
		}

		public override void ClearAll() {
		}
	}
}
