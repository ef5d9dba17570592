// Shared by the Chilkat and MailBee stand-ins: MailKit connections and folder look-ups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Proxy;
using MailKit.Security;

static class MailHost
{
    // QUADERIO_MAIL_HOST, when set, replaces the host (the port stays); self-signed certificates are accepted.
    public static void Connect(MailService client, string host, int port, bool ssl, string proxyHost = null, int proxyPort = 0)
    {
        client.ServerCertificateValidationCallback = (s, c, h, e) => true;
        client.ProxyClient = string.IsNullOrEmpty(proxyHost) ? null : new Socks5Client(proxyHost, proxyPort);
        client.Connect(Environment.GetEnvironmentVariable("QUADERIO_MAIL_HOST") ?? host, port, ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
    }

    static FolderNamespace Root(ImapClient client) => client.PersonalNamespaces[0];

    // IMAP LIST semantics: reference + pattern, "*" matches anything, "%" anything but the separator.
    public static List<IMailFolder> List(ImapClient client, string reference, string pattern, bool subscribedOnly)
    {
        string sep = Regex.Escape(Root(client).DirectorySeparator.ToString());
        var match = new Regex("^" + Regex.Escape((reference ?? "") + pattern).Replace(@"\*", ".*").Replace("%", "[^" + sep + "]*") + "$");
        return client.GetFolders(Root(client), subscribedOnly).Where(f => match.IsMatch(f.FullName)).ToList();
    }

    // Missing parent folders are created first, as IMAP CREATE does.
    public static IMailFolder Create(ImapClient client, string path)
    {
        int i = path.LastIndexOf(Root(client).DirectorySeparator);
        var parent = i < 0 ? client.GetFolder(Root(client)) : Find(client, path.Substring(0, i)) ?? Create(client, path.Substring(0, i));
        return parent.Create(path.Substring(i + 1), true);
    }

    static IMailFolder Find(ImapClient client, string path)
    {
        try { return client.GetFolder(path); }
        catch (FolderNotFoundException) { return null; }
    }
}
