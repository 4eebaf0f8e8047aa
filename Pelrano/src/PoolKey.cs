/*
 * Component holding a GameObject reference visible only inside this assembly.
 */
namespace Pelrano
{
    using UnityEngine;

    public class PoolKey : MonoBehaviour
    {
        internal GameObject original;
    }
}
