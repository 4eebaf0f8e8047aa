/*
 * Saves a ScriptableObject's fields to a JSON text file and reads them back. Save covers every
 * public or SerializeField instance field except autoLoad and savePath. It turns each one into
 * JSON through a one-field Box wrapper and writes them all as one object. Load splits the file
 * into key and value text and merges it over the current values. It then rebuilds one JSON object
 * and passes it to JsonUtility.FromJsonOverwrite. When autoLoad is set, OnEnable and OnValidate
 * load automatically, except on copies whose name marks them as clones, and both Save and Load log
 * exceptions instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Garnodor.Core.Runtime;
using NaughtyAttributes;
using UnityEngine;

namespace Pelrano
{
    public class AutoSaveS : ScriptableObject
    {
        /// <summary>
        /// Set only at the end of a Load that threw nothing; being NonSerialized, it is not stored
        /// with the asset.
        /// </summary>
        [NonSerialized]
        public bool isLoaded = false;
        [SerializeField] public bool autoLoad;
        [SerializeField] public string savePath;
        /// <summary>
        /// Application.dataPath is the project's Assets folder in the editor, and Path.Combine
        /// returns savePath unchanged when it is a rooted path.
        /// </summary>
        public virtual string fullSavePath => Path.Combine(Application.dataPath, savePath);

        /// <summary>
        /// Object.Instantiate appends "(Clone)" to a copy's name, so copies skip the automatic
        /// loads in OnEnable and OnValidate; calling Load directly still works on them.
        /// </summary>
        protected bool IsClone => name.Contains("(Clone)");

        protected virtual void OnEnable()
        {
            if (autoLoad && IsClone == false)
                Load();
        }

        protected virtual void OnDisable()
        {
        }

        /// <summary>
        /// Loads only while nothing is loaded yet, so inspector edits made after a load are kept.
        /// </summary>
        protected virtual void OnValidate()
        {
            if (autoLoad && IsClone == false && isLoaded == false)
                Load();
        }

        [ContextMenu("Save")]
        [Button]
        public virtual void Save()
        {
            try
            {
                // Every public instance field is included, and each private one marked
                // SerializeField.
                var fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(field => Attribute.IsDefined(field, typeof(SerializeField)) || field.IsPublic);
                // The two settings fields are never written to the file.
                fields = fields.Where(field => field.Name != "autoLoad" && field.Name != "savePath");
                var data = fields.Select(FieldToJson).ToList();

                var json = "{\n";
                for (int i = 0; i < fields.Count(); i++)
                {
                    var field = fields.ElementAt(i);
                    json += "\"" + field.Name + "\": " + data[i] + ",\n";
                }
                json = json.Remove(json.Length - 2) + "}";

                File.WriteAllText(fullSavePath, json);
                Debug.Log($"ScriptableObject data \"{name}\" Saved. ({fullSavePath})");
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString());
            }
        }

        [ContextMenu("Load")]
        [Button]
        public virtual void Load()
        {
            try
            {
                // A missing file is first written from the current values, so a first load reads
                // back what is already in memory.
                if (File.Exists(fullSavePath) == false)
                    Save();

                var save = File.ReadAllText(fullSavePath);
                // Line breaks of all three kinds are removed and the outer braces are sliced off,
                // leaving text like "hp": 5,"tag": "a" for the loop.
                save = save.Replace("\n", "").Replace("\r\n", "").Replace("\r", "");
                save = save[1..^1];
                var dictFile = new Dictionary<string, string>();
                while (save.Length > 0)
                {
                    // discard whitespaces
                    while (save.FirstOrDefault() == ' ' || save.FirstOrDefault() == ',')
                        save = save[1..];

                    var next = save.NextScope();
                    // Only the first "\":" ends the key, with or without a space after it, so a
                    // nested object's own fields stay in the value; the last entry has no comma.
                    var kv = next.TrimEnd(',');
                    var separator = kv.IndexOf("\":");
                    // With kv = "hp": 5 the separator is at index 3, which gives key hp and value
                    // 5 once the leading space is trimmed. An entry without ": makes Substring
                    // throw, and the catch then abandons the whole load.
                    var kvStr = new[] { kv.Substring(1, separator - 1), kv.Substring(separator + 2).TrimStart() };
                    var key = kvStr[0];
                    key = key.Replace("\\", "");
                    var value = kvStr.Length > 1 ? kvStr[1] : "";
                    // A key that appears twice in the file makes Add throw, which also ends the
                    // load through the catch.
                    dictFile.Add(key, value);
                    // Removes the entry just parsed from the front of the remaining text.
                    save = save.Substring(next.Length, save.Length - next.Length);
                }

                var fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(field => Attribute.IsDefined(field, typeof(SerializeField)) || field.IsPublic);
                fields = fields.Where(field => field.Name != "autoLoad" && field.Name != "savePath");
                // Current values as JSON text, so any field missing from the file is written back
                // with its present value.
                var dictOld = fields.ToDictionary(field => field.Name, FieldToJson);
                var dictNew = new Dictionary<string, string>(dictOld);
                // File values replace the current ones, and file keys that match no field are
                // carried into the rebuilt JSON as well.
                foreach (var pair in dictFile)
                    dictNew[pair.Key] = pair.Value;
                foreach (var pair in dictOld)
                {
                    // clear lists
                    if (pair.Value.StartsWith("[") && dictFile.ContainsKey(pair.Key) == false)
                        dictNew[pair.Key] = "[]";
                }
                dictOld = dictNew;

                save = "{\n";
                var i = 0;
                foreach (var pair in dictOld)
                {
                    // Every entry except the last gets a trailing comma, so FromJsonOverwrite
                    // receives a well-formed object.
                    save += "\"" + pair.Key + "\":" + pair.Value + (i == dictOld.Count - 1 ? "" : ",") + "\n";
                    i++;
                }
                save += "}";
                // Overwrites only the fields named in the rebuilt JSON.
                JsonUtility.FromJsonOverwrite(save, this);
                isLoaded = true;
                Debug.Log($"ScriptableObject data \"{name}\" Loaded. ({fullSavePath})");
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString());
            }
        }

        [ContextMenu("OpenSaveFile")]
        [Button]
        public virtual void OpenSaveFile()
        {
            // Passes the save file's path to Application.OpenURL.
            Application.OpenURL(fullSavePath);
        }

        [ContextMenu("ClearSave")]
        [Button]
        public virtual void ClearSave()
        {
            var fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(field => Attribute.IsDefined(field, typeof(SerializeField)) || field.IsPublic);
            fields = fields.Where(field => field.Name != "autoLoad" && field.Name != "savePath");
            foreach (var field in fields)
            {
                // Value-type fields become their zero value, such as 0 or false, and reference
                // fields become null; nothing is written, so the file keeps its content until Save
                // runs.
                field.SetValue(this, DefaultValue(field));
            }

            object DefaultValue(FieldInfo info) => info.FieldType.IsValueType ? Activator.CreateInstance(info.FieldType) : null;
        }

        /// <summary>
        /// JsonUtility writes only an object's fields, so the value is written as the one field of
        /// a Box and taken back out: 5 becomes {"value":5} and then 5.
        /// </summary>
        private string FieldToJson(FieldInfo field)
        {
            var box = Activator.CreateInstance(typeof(Box<>).MakeGenericType(field.FieldType));
            box.GetType().GetField("value").SetValue(box, field.GetValue(this));
            var json = JsonUtility.ToJson(box);
            // The prefix {"value": is nine characters long, and ^1 drops the closing brace.
            return json["{\"value\":".Length..^1];
        }

        [Serializable]
        private class Box<T>
        {
            /// <summary>
            /// Must keep the name value: FieldToJson looks the field up by that name and slices off
            /// exactly that prefix.
            /// </summary>
            public T value;
        }
    }
}
