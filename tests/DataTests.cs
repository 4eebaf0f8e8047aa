/*
 * Tests the Pelrano data helpers on the shared engine. GameSettings saves to game.json under
 * Application.dataPath and loads on creation, so tests delete or write that file first to fix what
 * an instance loads. Other tests cover SerializedDict written as key and value pairs and rebuilt
 * on a frame, SerializedRef through its callbacks, and ObjectInstance copying both ways.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Pelrano;
using UnityEngine;
using Xunit;

namespace Tests
{
    public enum Difficulty
    {
        Easy,
        Hard,
    }

    [Serializable]
    public class Reward
    {
        public string item;
        public int amount;
    }

    public class GameSettings : AutoSaveS
    {
        public int level = 1;
        public string player = "ann";
        public bool music = true;
        public Difficulty difficulty;
        public List<int> scores = new List<int> { 1, 2 };
        public Reward reward = new Reward { item = "gem", amount = 3 };
        /// <summary>
        /// Private but marked SerializeField, so it is saved and loaded with the public fields.
        /// </summary>
        [SerializeField] private float volume = 0.5f;

        public float Volume
        {
            get => volume;
            set => volume = value;
        }

        public GameSettings()
        {
            savePath = "game.json";
            autoLoad = true;
        }
    }

    [Serializable]
    public class Inventory
    {
        public SerializedDict<string, int> counts = new SerializedDict<string, int>();
        public SerializedRef<Component> owner = new SerializedRef<Component>();
    }

    public class DataTests
    {
        [Fact]
        public void AutoSaveSavesAndLoadsEveryFieldThroughItsFile()
        {
            Engine.Start();
            File.Delete(Path.Combine(Application.dataPath, "game.json"));
            var settings = ScriptableObject.CreateInstance<GameSettings>();
            // The file was deleted just before, so creating the instance with autoLoad on is
            // expected to write it.
            Assert.True(File.Exists(settings.fullSavePath));
            Assert.Equal((1, true), (settings.level, settings.isLoaded));
            settings.level = 7;
            // Quotes and a comma check that strings are escaped and read back whole.
            settings.player = "bo \"b\", c";
            settings.music = false;
            settings.difficulty = Difficulty.Hard;
            settings.scores = new List<int> { 9 };
            settings.reward = new Reward { item = "coin", amount = 40 };
            settings.Volume = 0.8f;
            settings.Save();

            settings.ClearSave();
            // ClearSave sets fields to their type defaults, not to the field initialiser values.
            Assert.Equal((0, null, null, 0f), (settings.level, settings.player, settings.reward, settings.Volume));
            settings.Load();
            Assert.True(settings.isLoaded);
            Assert.Equal((7, "bo \"b\", c", false, Difficulty.Hard, 0.8f), (settings.level, settings.player, settings.music, settings.difficulty, settings.Volume));
            Assert.Equal(new[] { 9 }, settings.scores);
            Assert.Equal(("coin", 40), (settings.reward.item, settings.reward.amount));

            // A list the file lacks is cleared.
            File.WriteAllText(settings.fullSavePath, "{\n\"level\": 2\n}");
            settings.Load();
            Assert.Equal((2, 0), (settings.level, settings.scores.Count));

            settings.OpenSaveFile();
            Assert.Equal(settings.fullSavePath, Application.openedURL);
        }

        [Fact]
        public void AutoLoadRunsOnceOnEnableOrValidateButNotForAClone()
        {
            Engine.Start();
            File.WriteAllText(Path.Combine(Application.dataPath, "game.json"), "{\n\"level\": 5\n}");
            var settings = ScriptableObject.CreateInstance<GameSettings>();
            Assert.Equal(5, settings.level);

            var clone = UnityEngine.Object.Instantiate(settings);
            // A clone carries level 5 but isLoaded false, and OnValidate does not load it, so its
            // edit to 1 stays.
            Assert.Equal((5, false), (clone.level, clone.isLoaded));
            clone.level = 1;
            UnityEngine.Messages.Send(clone, "OnValidate");
            Assert.Equal(1, clone.level);

            // An edit made after the load is kept; an asset not yet loaded loads.
            settings.level = 1;
            UnityEngine.Messages.Send(settings, "OnValidate");
            Assert.Equal(1, settings.level);
            settings.isLoaded = false;
            UnityEngine.Messages.Send(settings, "OnValidate");
            Assert.Equal(5, settings.level);
        }

        [Fact]
        public void SerializedDictIsWrittenAsPairsAndRebuiltAfterLoad()
        {
            var host = Engine.Start();
            var inventory = new Inventory();
            inventory.counts["gem"] = 2;
            inventory.counts.defaultValue = -1;
            // A missing key gives defaultValue, -1 here, while GetValue uses the fallback passed
            // in, 9.
            Assert.Equal((2, -1, 9), (inventory.counts["gem"], inventory.counts["coin"], inventory.counts.GetValue("coin", 9)));
            Assert.Contains("\"array\":[{\"key\":\"gem\",\"value\":2}]", JsonUtility.ToJson(inventory));

            JsonUtility.FromJsonOverwrite("{\"counts\":{\"defaultValue\":0,\"array\":[{\"key\":\"a\",\"value\":1},{\"key\":\"a\",\"value\":2},{\"key\":null,\"value\":3}]}}", inventory);
            // Written again before the rebuild, the loaded pairs are kept.
            JsonUtility.ToJson(inventory);
            host.Frame();
            // After the frame's rebuild, the first of the two a pairs wins and the null-key pair
            // is dropped.
            Assert.Equal(new Dictionary<string, int> { ["a"] = 1 }, inventory.counts);
        }

        [Fact]
        public void SerializedRefKeepsItsTargetThroughTheCallbacks()
        {
            var host = Engine.Start();
            var canvas = host.Add<TestCanvas>("Owner");
            var reference = new SerializedRef<Component>();
            // Sets the field named target on the reference directly.
            Example.Host.Set(reference, "target", canvas);
            ISerializationCallbackReceiver receiver = reference;
            receiver.OnAfterDeserialize();
            receiver.OnBeforeSerialize();
            Assert.Same(canvas, reference.Value());
        }

        [Fact]
        public void ObjectInstanceCopiesEachWay()
        {
            Engine.Start();
            var holder = new ObjectInstance<GameSettings> { original = ScriptableObject.CreateInstance<GameSettings>() };
            holder.SetInstance();
            // The original's count is unchanged, so SetInstance does not share the list.
            holder.instance.scores.Add(3);
            Assert.NotSame(holder.original, holder.instance);
            Assert.Equal(holder.original.scores.Count + 1, holder.instance.scores.Count);

            holder.SetOriginal();
            // SetOriginal copies back, so the original now holds the added score.
            Assert.Equal(holder.instance.scores, holder.original.scores);
        }
    }
}
