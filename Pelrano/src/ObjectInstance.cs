/*
 * Pairs a serialized original with a runtime copy. Each Set call makes a new object through
 * Object.Instantiate, copying in opposite directions.
 */
using System;
using Object = UnityEngine.Object;

namespace Pelrano
{
    [Serializable]
    public class ObjectInstance<TypeObject> where TypeObject : Object
    {
        public TypeObject original;

        /// <summary>
        /// Not serialized, so it stays null after loading until SetInstance runs.
        /// </summary>
        [NonSerialized] public TypeObject instance;

        public void SetInstance()
        {
            instance = Object.Instantiate(original);
        }

        public void SetOriginal()
        {
            original = Object.Instantiate(instance);
        }
    }
}
