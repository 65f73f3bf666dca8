// Stand-in game server: its settings, from GAMESERVER_* environment variables, overridden by "--key value"
// arguments (--port, --http-port, --data, --min-version, --maintenance, --gift-codes, --virtual-wait, --grace).
using System;
using System.Globalization;

namespace GameServer
{
    public class Settings
    {
        /// <summary>TCP and UDP game port; 0 picks a free one.</summary>
        public int Port = 1919;

        /// <summary>HTTP port (readFile.jsp); 0 picks a free one.</summary>
        public int HttpPort = 8080;

        /// <summary>JSON file the accounts are kept in; null keeps them in memory only.</summary>
        public string DataFile;

        /// <summary>Clients whose version code is below this are told to update.</summary>
        public int MinVersion;

        /// <summary>Minutes until the end of maintenance; -1 when there is none.</summary>
        public int Maintenance = -1;

        /// <summary>The gift codes and what each gives, e.g. "WELCOME=gold:10000,SHINY=jewel:20"; each once per player.</summary>
        public string GiftCodes = string.Empty;

        /// <summary>Seconds a player waits alone at a table before the virtual user takes the other seat.</summary>
        public double VirtualWait = 15;

        /// <summary>Seconds a turn of the online game lasts, as the table's clock shows it (EightBallTimeLine.TURN).</summary>
        public double TurnSeconds = 30;

        /// <summary>Seconds a player who left an online game has to come back before he loses it.</summary>
        public double Grace = 30;

        public static Settings Parse(string[] args)
        {
            Settings s = new Settings();
            s.Port = Int(Get(args, "port"), s.Port);
            s.HttpPort = Int(Get(args, "http-port"), s.HttpPort);
            s.DataFile = Get(args, "data");
            s.MinVersion = Int(Get(args, "min-version"), s.MinVersion);
            s.Maintenance = Int(Get(args, "maintenance"), s.Maintenance);
            s.GiftCodes = Get(args, "gift-codes") ?? s.GiftCodes;
            s.VirtualWait = double.Parse(Get(args, "virtual-wait") ?? "15", CultureInfo.InvariantCulture);
            s.Grace = double.Parse(Get(args, "grace") ?? "30", CultureInfo.InvariantCulture);
            return s;
        }

        private static string Get(string[] args, string key)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--" + key)
                {
                    return args[i + 1];
                }
            }
            string v = Environment.GetEnvironmentVariable("GAMESERVER_" + key.ToUpperInvariant().Replace('-', '_'));
            return string.IsNullOrEmpty(v) ? null : v;
        }

        private static int Int(string v, int def)
        {
            return v == null ? def : int.Parse(v.Trim());
        }
    }
}
