using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garnodor.Core
{
    /// <summary>
    /// Result-returning twin of ActionSorted: handlers grouped by order, groups awaited lowest
    /// order first, their results returned in that order.
    /// </summary>
    public class ActionResult<R, V>
    {
        readonly SortedList<int, List<TaskResultDelegate<R, V>>> sortedList = new();

        public void Register(bool register, TaskResultDelegate<R, V> call, int order = 0)
        {
            if (register)
            {
                if (!sortedList.ContainsKey(order))
                {
                    sortedList.Add(order, new());
                }

                sortedList[order].Add(call);
            }
            else if (sortedList.ContainsKey(order))
            {
                sortedList[order].Remove(call);
            }
        }

        public async Task<List<R>> Invoke(V value)
        {
            var results = new List<R>();
            foreach (var pair in sortedList.ToList())
            {
                results.AddRange(await Task.WhenAll(pair.Value.ToList().Select(call => call(value))));
            }

            return results;
        }

        public void Clear()
        {
            sortedList.Clear();
        }
    }
}
