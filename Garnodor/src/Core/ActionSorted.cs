/*
 * Groups subscriber callbacks by integer order and runs them group by group, lowest order first,
 * awaiting each group before the next. A buffered value, set by SetBuffer or by Invoke with
 * canBuffer, is replayed at once to a callback registered later with canBuffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garnodor.Core.Runtime;

namespace Garnodor.Core
{
    public class ActionSorted<V>
    {
        /// <summary>
        /// SortedList keeps keys ascending, so order -1 runs before 0 and 0 before 5.
        /// </summary>
        readonly SortedList<int, TaskSet<V>> sortedList = new();

        bool hasBuffer = false;
        V bufferValue = default;

        public void Register(bool register, TaskDelegate<V> call, int order = 0, bool canBuffer = false)
        {
            if (register)
            {
                TryCreateOrder(order);

                sortedList[order].Add(call);

                // The replay is not awaited; in buffer event mode with nothing buffered yet, the
                // callback gets default(V), such as null or 0.
                if (canBuffer && (hasBuffer || Helper.IsBufferEventMode))
                {
                    _ = call(bufferValue);
                }
            }
            else
            {
                if (sortedList.ContainsKey(order))
                {
                    sortedList[order].Remove(call);
                }
            }
        }

        public void SetBuffer(V bufferValue)
        {
            hasBuffer = true;
            this.bufferValue = bufferValue;
        }

        public void ClearBuffer()
        {
            hasBuffer = false;
            bufferValue = default;
        }

        public async Task Invoke(V value, bool canBuffer = false)
        {
            // ToList snapshots the groups so a callback adding a new order mid-invocation doesn't
            // change the SortedList while it is being enumerated.
            foreach (var pair in sortedList.ToList())
            {
                await pair.Value.Invoke(value);
            }

            if (canBuffer)
            {
                // Buffering happens only after every group has finished.
                SetBuffer(value);
            }
        }

        public async Task InvokeFirst(V value)
        {
            // First throws InvalidOperationException when no order exists yet.
            var pair = sortedList.First();

            await pair.Value.Invoke(value);
        }

        public async Task InvokeLast(V value)
        {
            var pair = sortedList.Last();

            await pair.Value.Invoke(value);
        }

        void TryCreateOrder(int order = 0)
        {
            if (!sortedList.ContainsKey(order))
            {
                sortedList.Add(order, new());
            }
        }

        void TryRemoveOrder(int order = 0)
        {
            if (sortedList.ContainsKey(order))
            {
                sortedList[order].Clear();
                sortedList.Remove(order);
            }
        }

        public void ClearOrder(int order)
        {
            if (sortedList.ContainsKey(order))
            {
                sortedList[order].Clear();
                sortedList.Remove(order);
            }
        }

        public void Clear()
        {
            foreach (var set in sortedList)
            {
                set.Value.Clear();
            }
            sortedList.Clear();
        }
    }
}
