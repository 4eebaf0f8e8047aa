/*
 * Merges one dictionary into another in place: for first {a:1} and second {a:2,b:3}, MergeOverride
 * gives {a:2,b:3} and MergeNew gives {a:1,b:3}.
 */
using System.Collections.Generic;

namespace Garnodor {
	public static class ExtDict {
		public static void MergeOverride<K, V>(this Dictionary<K, V> first, Dictionary<K, V> second) {
			foreach (var pair in second) {
				first[pair.Key] = pair.Value;
			}
		}

		public static void MergeNew<K, V>(this Dictionary<K, V> first, Dictionary<K, V> second) {
			foreach (var pair in second) {
				first.TryAdd(pair.Key, pair.Value);
			}
		}
	}
}
