/*
 * Lets Unity serialize a Dictionary by mirroring its entries into an array of Pair objects. Before
 * serialization the array is refilled from the dictionary. After deserialization the dictionary is
 * rebuilt from the array in a later continuation. Reads through this type's indexer return
 * defaultValue for missing keys instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Pelrano
{
    [Serializable]
    public class SerializedDict<TypeKey, TypeValue> : Dictionary<TypeKey, TypeValue>, ISerializationCallbackReceiver
    {
        [SerializeField] public TypeValue defaultValue;
        [SerializeField] private Pair<TypeKey, TypeValue>[] array;
        [NonSerialized] private bool rebuildPending;

        /// <summary>
        /// This indexer hides Dictionary's rather than overriding it, so a read through a
        /// Dictionary-typed reference still throws on a missing key.
        /// </summary>
        public TypeValue this[TypeKey key]
        {
            get{ return GetValue(key);}
            set{ base[key] = value; }
        }

        public TypeValue GetValue(TypeKey key)
        {
            return TryGetValue(key, out var value) ? value : defaultValue;
        }

        public TypeValue GetValue(TypeKey key, TypeValue defaultCustom)
        {
            return TryGetValue(key, out var value) ? value : defaultCustom;
        }

        async void ISerializationCallbackReceiver.OnAfterDeserialize() // load to dictionary
        {
            // The rebuild is deferred past the deserialization callback, so the dictionary is not
            // rebuilt until the await resumes; serializing before then keeps the loaded array.
            rebuildPending = true;
            await Task.Yield();
            Clear();
            // Skips null keys and keeps only the first pair for each key, since Pair is a class
            // and == compares references. With (a,1) and (a,2) only (a,1) is added, so Add never
            // sees a duplicate.
            foreach (var pair in array
                .Where(pair => pair.Key != null && array.FirstOrDefault(p => Equals(p.Key, pair.Key)) == pair))
            {
                Add(pair.Key, pair.Value);
            }
            rebuildPending = false;
        }

        void ISerializationCallbackReceiver.OnBeforeSerialize() { if (!rebuildPending) RefillArray(); } // fill array

        /// <summary>
        /// Copies the current entries into the array in the dictionary's enumeration order,
        /// replacing whatever the array held.
        /// </summary>
        public void RefillArray()
        {
            array = this.Select(pair => new Pair<TypeKey, TypeValue>
            {
                Key = pair.Key,
                Value = pair.Value
            }).ToArray();
        }

        #region angry C#

        /// <summary>
        /// These private members only affect calls made inside the class; code outside still
        /// reaches the base Dictionary's public Add and Clear.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        new void Add(TypeKey key, TypeValue value) => base.Add(key, value);

        [System.Diagnostics.DebuggerHidden]
        new void Clear() => base.Clear();

        #endregion
    }

    [Serializable]
    public class Pair<TypeKey, TypeValue>
    {
        [SerializeField] private TypeKey key;
        [SerializeField] private TypeValue value;

        public TypeKey Key
        {
            get => key;
            set => key = value;
        }

        public TypeValue Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
