using System.Collections.Generic;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The one booted engine of the test run, with its first frame run; what GuruApp's channels
    /// sent is kept in Seen.
    /// </summary>
    public static class Engine
    {
        public static readonly List<string> Seen = new List<string>();
        static Host host;

        public static Host Start()
        {
            if (host == null)
            {
                Program.Watch(Seen.Add);
                host = Host.Boot();
                host.Frame();
            }
            host.Attach();
            return host;
        }
    }
}
