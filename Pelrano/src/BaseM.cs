using Garnodor;
using NaughtyAttributes;
using UnityEngine;

#if UNITY_EDITOR || DEVELOPMENT_BUILD
using UnityEngine.Profiling;
using System.Runtime.CompilerServices;
#endif

namespace Pelrano
{
    public abstract class BaseM : MonoBehaviour
    {
        [SerializeField]
        protected bool canDebug;

        [SerializeField] public string viewId;

        private bool isRegistered;

        private void Awake()
        {
            TryRegister(true);
        }

        private void OnDestroy()
        {
            TryRegister(false);
        }

        protected virtual bool TryRegister(bool register)
        {
            if (register == IsRegistered) return false;
            IsRegistered = register;
            return true;
        }

        public bool IsRegistered
        {
            get => isRegistered;
            set => isRegistered = value;
        }
    }
}
