using System;
using System.Diagnostics;
using System.IO;

namespace QuadeRio.Tests
{
    /// <summary>Accounts and messages on the local server that tests/run starts.</summary>
    static class MailServer
    {
        static readonly string Dir = Environment.GetEnvironmentVariable("QUADERIO_MAIL_DIR");

        /// <summary>Makes an account with a name of its own and returns that name.</summary>
        public static string Account(string password)
        {
            string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Script("user", name, password);
            return name;
        }

        public static void Put(string account, string folder, string subject, string body, string html = null, string attachment = null)
        {
            string file = Path.GetTempFileName();
            string boundary = "b" + Guid.NewGuid().ToString("N");
            string text = "From: Ann Lee <ann@example.com>\r\nTo: Bob <bob@example.com>\r\nSubject: " + subject +
                "\r\nDate: Mon, 2 Mar 2026 10:00:00 +0000\r\nMessage-ID: <" + boundary + "@example.com>\r\nMIME-Version: 1.0\r\n";
            if (attachment == null)
                text += "Content-Type: " + (html != null ? "text/html" : "text/plain") + "; charset=utf-8\r\n\r\n" + (html ?? body) + "\r\n";
            else
                text += "Content-Type: multipart/mixed; boundary=" + boundary + "\r\n\r\n--" + boundary +
                    "\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" + body + "\r\n--" + boundary +
                    "\r\nContent-Type: text/plain; name=" + attachment + "\r\nContent-Disposition: attachment; filename=" + attachment +
                    "\r\n\r\nattached text\r\n--" + boundary + "--\r\n";
            File.WriteAllText(file, text);
            Script("put", account, folder, file);
            File.Delete(file);
        }

        static void Script(params string[] args)
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            var info = new ProcessStartInfo(Path.Combine(root, "scripts/mailserver"),
                args[0] + " " + Dir + " " + string.Join(" ", args, 1, args.Length - 1)) { UseShellExecute = false };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("mailserver " + args[0] + " failed");
            }
        }
    }
}
