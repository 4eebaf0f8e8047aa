using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Garnodor;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AppTests
    {
        [Fact]
        public void BootRunsEachStepInOrderThenStartAndForwardsPauseAndFocus()
        {
            // Start boots only on its first call, so the first six entries of Seen are the boot
            // steps whatever test ran first, and Pause and Focus land at its end.
            var host = Engine.Start();
            host.Pause(true);
            host.Focus(false);
            Assert.Equal(new[] { "AfterAssembliesLoaded", "BeforeSplashScreen", "BeforeSceneLoad", "AfterSceneLoad", "BeforeStart", "Start" },
                Engine.Seen.GetRange(0, 6));
            Assert.Equal(new[] { "Pause True", "Focus False" }, Engine.Seen.GetRange(Engine.Seen.Count - 2, 2));
            Assert.Single(UnityEngine.Object.FindObjectsOfType<GuruApp>());
            Assert.Equal(Application.platform, GuruApp.platformTarget);
        }

        [Fact]
        public void SetPauseStopsTimeAndSoundThenRestoresThem()
        {
            // Values other than the default of 1 show that SetPause(false) restores what was set
            // before pausing rather than resetting to 1.
            Time.timeScale = 1.5f;
            AudioListener.volume = 0.25f;
            GuruApp.SetPause(true);
            Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
            GuruApp.SetPause(false);
            Assert.Equal((1.5f, 0.25f), (Time.timeScale, AudioListener.volume));
        }

        [Fact]
        public void FocusFixesTheNumberFormatForThisAndNewThreads()
        {
            var host = Engine.Start();
            host.Focus(true);
            host.Frame();
            string other = null;
            // A thread started after focus checks that the number format reaches new threads, not
            // only the current one.
            var thread = new Thread(() => other = 1234.5.ToString("N1"));
            thread.Start();
            thread.Join();
            // N1 of 1234.5 must use a dot for groups and a comma for decimals, giving 1.234,5.
            Assert.Equal(("1.234,5", "1.234,5"), (1234.5.ToString("N1"), other));
        }

        [Fact]
        public void ExecuteInThreadRunsOnTheMainThreadOrItsOwnAndOutlivesAThrow()
        {
            var host = Engine.Start();
            var errors = new List<string>();
            Application.LogCallback onLog = (message, _, type) =>
            {
                if (type == LogType.Error) lock (errors) errors.Add(message);
            };
            Application.logMessageReceived += onLog;
            int main = Environment.CurrentManagedThreadId, onMain = 0, onOwn = 0;
            var own = new ManualResetEventSlim();
            // The first action throws; the one queued after it must still run, so a throw does not
            // stop the queue.
            MnThread.ExecuteInThread(() => throw new InvalidOperationException("boom"));
            MnThread.ExecuteInThread(() => onMain = Environment.CurrentManagedThreadId);
            // Passing false runs the action on a thread of its own, and its throw is expected as
            // the second logged error.
            MnThread.ExecuteInThread(() => throw new InvalidOperationException("own"), false);
            MnThread.ExecuteInThread(() => { onOwn = Environment.CurrentManagedThreadId; own.Set(); }, false);

            // Waits until the main-thread action has run and both throws are logged.
            Assert.True(host.FrameUntil(() => onMain != 0 && errors.Count == 2));
            Assert.True(own.Wait(5000));
            Application.logMessageReceived -= onLog;
            Assert.Equal(main, onMain);
            Assert.NotEqual(main, onOwn);
            Assert.Contains(errors, error => error.Contains("boom"));
        }

        [Fact]
        public void SettingsComeFromResourcesOnceWithTheRunningPlatformsConfig()
        {
            Engine.Start();
            var asset = ScriptableObject.CreateInstance<GarnodorSettings>();
            asset.platform_Android = new PlatformConfig { PlatformKey = "android" };
            asset.platform_IOS = new PlatformConfig { PlatformKey = "ios" };
            Resources.Add("GarnodorSettings", asset);
            // The platform is set before the first read of ins, which picks the iOS config;
            // platform and resource are reset straight after.
            Application.platform = RuntimePlatform.IPhonePlayer;
            var settings = GarnodorSettings.ins;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Resources.Add("GarnodorSettings", null);

            Assert.Same(asset, settings);
            // With the resource now null, ins still returns the same object, so the asset is
            // loaded once and kept.
            Assert.Same(settings, GarnodorSettings.ins);
            Assert.Equal("ios", settings.platform.PlatformKey);
        }

        [Fact]
        public void DevicePrefsKeepEachTypePerDevice()
        {
            DevicePrefs.SetString("name", "ann");
            DevicePrefs.SetInt("level", 3);
            DevicePrefs.SetFloat("volume", 0.5f);
            DevicePrefs.SetBool("music", true);
            PlayerPrefs.SetString("plain", "x");
            Assert.Equal(("ann", 3, 0.5f, true), (DevicePrefs.GetString("name", ""), DevicePrefs.GetInt("level"),
                DevicePrefs.GetFloat("volume"), DevicePrefs.GetBool("music")));
            Assert.Equal(("none", 7, false), (DevicePrefs.GetString("missing", "none"), DevicePrefs.GetInt("missing", 7),
                DevicePrefs.GetBool("missing")));
            Assert.True(DevicePrefs.HasKey("name"));
            // A key set only through PlayerPrefs is not seen by DevicePrefs, so its keys are kept
            // apart from plain ones.
            Assert.False(DevicePrefs.HasKey("plain"));
        }

        [Fact]
        public void DeleteAllSaveAndQuitRemovesSaveFoldersThenQuits()
        {
            Engine.Start();
            var root = Application.persistentDataPath;
            Directory.CreateDirectory(PrefsSave.FileDir);
            File.WriteAllText(PrefsSave.FileDir + "/slot.json", "{}");
            Directory.CreateDirectory(root + "/old_save_1");
            Directory.CreateDirectory(root + "/logs");
            bool? goneAtQuit = null;
            Action onQuit = () => goneAtQuit = !Directory.Exists(PrefsSave.FileDir) && !Directory.Exists(root + "/old_save_1");
            Application.quitting += onQuit;
            Common.DeleteAllSaveAndQuit();
            Application.quitting -= onQuit;

            Assert.True(goneAtQuit);
            Assert.True(Directory.Exists(root + "/logs"));

            // Without the save folder, the "_save_" siblings stay.
            Directory.CreateDirectory(root + "/new_save_2");
            Common.DeleteAllSave();
            Assert.True(Directory.Exists(root + "/new_save_2"));
        }

        [Fact]
        public void ListenerAnswersAndHandsOverTheQueryPairs()
        {
            var host = Engine.Start();
            var calls = new List<Dictionary<string, string>>();
            _ = HttpListenerTask.ListenAsync("", calls.Add);
            using var client = new HttpClient();
            string Get(string path)
            {
                var page = client.GetStringAsync("http://localhost:2424" + path);
                Assert.True(host.FrameUntil(() => page.IsCompleted));
                return page.Result;
            }

            Assert.Contains("Hello World!", Get("/test/?a=1&b=2#/hello"));
            Assert.Contains("Hello World!", Get("/test/"));
            Get("/test/?a&b=c=d&e=5");

            // Three requests give two calls, since the bare /test/ has no query and hands nothing
            // over.
            Assert.Equal(2, calls.Count);
            // The part after # is not read as query, so only a and b arrive.
            Assert.Equal(new Dictionary<string, string> { ["a"] = "1", ["b"] = "2" }, calls[0]);
            // From ?a&b=c=d&e=5, the key without = and the pair with two = are dropped, leaving
            // e=5.
            Assert.Equal(new Dictionary<string, string> { ["e"] = "5" }, calls[1]);
        }

        [Fact]
        public void MergeOverrideReplacesAndMergeNewOnlyAdds()
        {
            var first = new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 };
            var second = new Dictionary<string, int> { ["b"] = 20, ["c"] = 30 };
            var kept = new Dictionary<string, int>(first);
            first.MergeOverride(second);
            kept.MergeNew(second);
            // Overriding gives b the 20 from second, while MergeNew keeps b=2 and only adds c.
            Assert.Equal(new Dictionary<string, int> { ["a"] = 1, ["b"] = 20, ["c"] = 30 }, first);
            Assert.Equal(new Dictionary<string, int> { ["a"] = 1, ["b"] = 2, ["c"] = 30 }, kept);
        }
    }
}
