using System;
using System.IO;

namespace QuadeRio.Tests
{
    /// <summary>Mailboxes in the Exchange stand-in's store that tests/run makes.</summary>
    static class Exchange
    {
        static readonly string Root = Environment.GetEnvironmentVariable("QUADERIO_EWS_ROOT");

        /// <summary>Makes a mailbox with folders of n messages each, given as name, n, name, n …</summary>
        public static string Mailbox(params object[] folders)
        {
            string user = "x" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            for (int i = 0; i < folders.Length; i += 2)
            {
                string folder = Path.Combine(Root, user, (string)folders[i]);
                Directory.CreateDirectory(folder);
                for (int n = 0; n < (int)folders[i + 1]; n++)
                    File.WriteAllText(Path.Combine(folder, n + ".eml"), "From: ann@example.com\r\nTo: " + user +
                        "\r\nSubject: " + folders[i] + " " + n + "\r\nDate: Mon, 2 Mar 2026 10:00:00 +0000\r\n\r\nbody " + n + "\r\n");
            }
            return user;
        }
    }
}
