/*
 * Routes each call to the ActionSorted that a subclass returns for a view id, so callbacks and
 * buffers are kept separately per view and default to the "Client" view; the subclass decides how
 * views are stored and what ClearAll removes.
 */
using System.Threading.Tasks;

namespace Garnodor.Core
{
    public abstract class ActionSortedBase<V>
    {
        public void Register(bool register, TaskDelegate<V> call, string viewId = "Client", int order = 0, bool canBuffer = false)
        {
            GetActionSorted(viewId).Register(register, call, order, canBuffer);
        }

        /// <summary>
        /// With canBuffer the value is buffered in this view only, after its callbacks finish.
        /// </summary>
        public async Task Invoke(V value, string viewId = "Client", bool canBuffer = false)
        {
            await GetActionSorted(viewId).Invoke(value, canBuffer);
        }

        public async Task InvokeFirst(V value, string viewId = "Client")
        {
            await GetActionSorted(viewId).InvokeFirst(value);
        }

        public async Task InvokeLast(V value, string viewId = "Client")
        {
            await GetActionSorted(viewId).InvokeLast(value);
        }

        public void SetBuffer(V value, string viewId = "Client")
        {
            GetActionSorted(viewId).SetBuffer(value);
        }

        public void ClearBuffer(string viewId = "Client")
        {
            GetActionSorted(viewId).ClearBuffer();
        }

        public void ClearOrder(int order, string viewId = "Client")
        {
            GetActionSorted(viewId).ClearOrder(order);
        }

        /// <summary>
        /// Removes every order and callback of this view but leaves its buffered value, which
        /// ClearBuffer resets.
        /// </summary>
        public void ClearView(string viewId = "Client")
        {
            GetActionSorted(viewId).Clear();
        }

        public abstract ActionSorted<V> GetActionSorted(string viewId);

        public abstract void ClearAll();
    }
}
