using System;
using System.Globalization;
using System.Threading.Tasks;
using Garnodor;
using Pelrano;

namespace Example
{
    public static class Program
    {
        public static int Main()
        {
            Watch(Console.WriteLine);
            var frames = 0;
            AppUtil.CallUpdate += _ => frames++;

            var host = Host.Boot();
            for (int i = 0; i < 3; i++)
                host.Frame();
            host.Focus(true);
            host.Pause(true);
            host.Pause(false);
            host.Frame();

            Console.WriteLine($"frames: {frames}");
            Console.WriteLine($"1234.5 after focus: {1234.5.ToString("N1", CultureInfo.CurrentCulture)}");
            return 0;
        }

        /// <summary>
        /// Registers on each of GuruApp's channels a handler that tells seen what it got.
        /// </summary>
        public static void Watch(Action<string> seen)
        {
            Watch(GuruApp.InitAfterAssembliesLoaded, "AfterAssembliesLoaded", seen);
            Watch(GuruApp.InitBeforeSplashScreen, "BeforeSplashScreen", seen);
            Watch(GuruApp.InitBeforeSceneLoad, "BeforeSceneLoad", seen);
            Watch(GuruApp.InitAfterSceneLoad, "AfterSceneLoad", seen);
            Watch(GuruApp.InitBeforeStart, "BeforeStart", seen);
            Watch(GuruApp.InitOnStart, "Start", seen);
            Watch(GuruApp.OnApplication_Pause, "Pause", seen);
            Watch(GuruApp.OnApplication_Focus, "Focus", seen);
        }

        static void Watch<V>(ActionSortedSingle<V> channel, string name, Action<string> seen) =>
            channel.Register(true, value =>
            {
                seen(value is bool flag ? $"{name} {flag}" : name);
                return Task.CompletedTask;
            });
    }
}
