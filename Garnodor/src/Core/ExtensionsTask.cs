/*
 * Declares two generic delegates for async calls taking one argument.
 */
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Garnodor.Core
{
    public delegate Task<R> TaskResultDelegate<R, V>(V arg);
    public delegate Task TaskDelegate<V>(V arg);
}
