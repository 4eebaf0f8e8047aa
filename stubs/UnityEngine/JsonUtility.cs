// Stand-in for the Unity engine's JsonUtility, handing the JSON itself on to Newtonsoft.Json: the
// fields the engine serializes (public or [SerializeField], never [NonSerialized]), a game class
// marked [Serializable] written as an object even where it is a collection, and the
// ISerializationCallbackReceiver calls. As in the engine, ToJson writes only an object's fields: a
// bare number, string, enum, array or list comes out as {}. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) =>
            obj is Enum || obj is Array || obj.GetType().Assembly == typeof(object).Assembly ? "{}" : JsonConvert.SerializeObject(obj, settings);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);

        class FieldResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type type)
            {
                var contract = type.IsClass && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false)
                    ? CreateObjectContract(type)
                    : base.CreateContract(type);
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(type))
                {
                    contract.OnSerializingCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    contract.OnDeserializedCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var members = new List<MemberInfo>();
                for (; type != null; type = type.BaseType)
                    members.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(Object.IsSerialized));
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}
