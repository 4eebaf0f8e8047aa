using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garnodor.Core
{
    /// <summary>
    /// One order group of an ActionSorted: its handlers are called together and awaited as one.
    /// </summary>
    public class TaskSet<V> : HashSet<TaskDelegate<V>>
    {
        public Task Invoke(V value)
        {
            return Task.WhenAll(this.ToList().Select(call => call(value)));
        }
    }
}
