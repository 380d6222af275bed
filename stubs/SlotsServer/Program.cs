// Stand-in for the game server: starts GameServer on 127.0.0.1 with the settings below and runs
// until standard input closes or "quit" is typed.
//   SLOTS_PORT (default 8800), SLOTS_SEED (default 1), SLOTS_DRAW_INTERVAL seconds (default 60),
//   SLOTS_FIRE_CD seconds (default 10), SLOTS_START_COINS, a new player's coins (default 10000); the same as
//   --port N --seed N --draw-interval N --fire-cd N --start-coins N.
using System;

namespace SlotsServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            ServerSettings settings = ServerSettings.FromEnvironment();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                int v = int.Parse(args[i + 1]);
                switch (args[i])
                {
                    case "--port": settings.m_port = v; break;
                    case "--seed": settings.m_seed = v; break;
                    case "--draw-interval": settings.m_drawIntervalSec = v; break;
                    case "--fire-cd": settings.m_fireCdSec = v; break;
                    case "--start-coins": settings.m_startCoins = v; break;
                    default: Console.Error.WriteLine("unknown setting " + args[i]); return;
                }
            }
            using (GameServer server = new GameServer(settings))
            {
                int port = server.Start();
                Console.WriteLine("slots server stand-in listening on 127.0.0.1:" + port + " (seed " + settings.m_seed + ")");
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { }
            }
        }
    }

    public class ServerSettings
    {
        public int m_port = 8800;
        public int m_seed = 1;
        public int m_drawIntervalSec = 60;
        public int m_fireCdSec = 10;
        public int m_startCoins = 10000;

        public static ServerSettings FromEnvironment()
        {
            ServerSettings s = new ServerSettings();
            s.m_port = env("SLOTS_PORT", s.m_port);
            s.m_seed = env("SLOTS_SEED", s.m_seed);
            s.m_drawIntervalSec = env("SLOTS_DRAW_INTERVAL", s.m_drawIntervalSec);
            s.m_fireCdSec = env("SLOTS_FIRE_CD", s.m_fireCdSec);
            s.m_startCoins = env("SLOTS_START_COINS", s.m_startCoins);
            return s;
        }

        private static int env(string name, int fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : int.Parse(v);
        }
    }
}
