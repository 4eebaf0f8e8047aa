/*
 * Lets a reference typed as TypeObject be serialized through a UnityEngine.Object field. Before
 * serialization the typed reference is stored only if it is a Unity Object; after deserialization
 * it is cast back with as.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Pelrano
{
    [Serializable]
    public class SerializedRef<TypeObject> : ISerializationCallbackReceiver where TypeObject : class
    {
        private TypeObject typedTarget;
        [SerializeField] private Object target;

        private Object Target
        {
            get => target;
            set => target = value;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the stored object is not a TypeObject.
        /// </summary>
        public TypeObject Value() => Target != null ? (TypeObject)(object)Target : default;
        void ISerializationCallbackReceiver.OnBeforeSerialize() => Target = typedTarget is Object unityObject ? unityObject : null;
        void ISerializationCallbackReceiver.OnAfterDeserialize() => typedTarget = Target as TypeObject;
    }
}
