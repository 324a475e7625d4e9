/*
 * Fetches launcher configuration and patch data over HTTP. Settings reads a remote key-value list
 * from the configured URL. The other methods look up a URL in that list by key and download from
 * it, so each call downloads Settings again first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Fiesta_Client.API
{
    class Web
    {
        public static Dictionary<string, string> Settings()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            var client = new WebClient();
            var stream = new StreamReader(client.OpenRead(Fiesta_Client.Properties.Settings.Default.Config_URL));
            string line;
            while ((line = stream.ReadLine()) != null)
            {
                var split = line.Split(' ');
                // Text before the first space becomes the key and the next token the value, so "a
                // b c" maps a to b; a line without a space, or a repeated key, throws.
                settings.Add(split[0], split[1]);
            }
            stream?.Close();
            client.Dispose();
            return settings;
        }

        public static int ServerVersion()
        {
            var client = new WebClient();
            // The downloaded text must parse as an Int32, or Convert throws.
            return Convert.ToInt32(client.DownloadString(Settings()["Patches-Version"]));
        }

        public static string[] ClientFiles()
        {
            var client = new WebClient();
            var list = new List<string>();
            var stream = new StreamReader(client.OpenRead(Settings()["Client-Files"]));
            string line;
            while ((line = stream.ReadLine()) != null)
            {
                // Each line, including empty ones, becomes one entry, kept in server order.
                list.Add(line);
            }
            stream?.Close();
            client.Dispose();
            return list.ToArray();
        }

        public static int LauncherVersion()
        {
            var client = new WebClient();
            return Convert.ToInt32(client.DownloadString(Settings()["Launcher-Version"]));
        }
    }
}
