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
            Watch(GuruApp.InitAfterAssembliesLoaded, "AfterAssembliesLoaded");
            Watch(GuruApp.InitBeforeSplashScreen, "BeforeSplashScreen");
            Watch(GuruApp.InitBeforeSceneLoad, "BeforeSceneLoad");
            Watch(GuruApp.InitAfterSceneLoad, "AfterSceneLoad");
            Watch(GuruApp.InitBeforeStart, "BeforeStart");
            Watch(GuruApp.InitOnStart, "Start");
            GuruApp.OnApplication_Pause.Register(true, Print("pause"));
            GuruApp.OnApplication_Focus.Register(true, Print("focus"));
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

        static void Watch(ActionSortedSingle<object> channel, string step) =>
            channel.Register(true, _ =>
            {
                Console.WriteLine(step);
                return Task.CompletedTask;
            });

        static Garnodor.Core.TaskDelegate<bool> Print(string name) => value =>
        {
            Console.WriteLine($"{name}: {value}");
            return Task.CompletedTask;
        };
    }
}
