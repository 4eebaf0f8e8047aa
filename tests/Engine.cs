using System.Collections.Generic;
using System.Threading.Tasks;
using Example;
using Garnodor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The one booted engine of the test run; what GuruApp's channels sent is kept in Seen.
    /// </summary>
    public static class Engine
    {
        public static readonly List<string> Seen = new List<string>();
        static Host host;

        public static Host Start()
        {
            if (host == null)
            {
                Watch(GuruApp.InitAfterAssembliesLoaded, "AfterAssembliesLoaded");
                Watch(GuruApp.InitBeforeSplashScreen, "BeforeSplashScreen");
                Watch(GuruApp.InitBeforeSceneLoad, "BeforeSceneLoad");
                Watch(GuruApp.InitAfterSceneLoad, "AfterSceneLoad");
                Watch(GuruApp.InitBeforeStart, "BeforeStart");
                Watch(GuruApp.InitOnStart, "Start");
                Watch(GuruApp.OnApplication_Pause, "Pause");
                Watch(GuruApp.OnApplication_Focus, "Focus");
                host = Host.Boot();
            }
            host.Attach();
            return host;
        }

        static void Watch<V>(ActionSortedSingle<V> channel, string name) =>
            channel.Register(true, value =>
            {
                Seen.Add(value is bool flag ? $"{name} {flag}" : name);
                return Task.CompletedTask;
            });
    }
}
