// Stand-in for Aspose.Email's mail-client base (EmailClient, security options, SOCKS proxy): hands on to
// MailKit. Connects on first use; QUADERIO_MAIL_HOST, when set, replaces the host (the port is kept).
using System;
using MailKit;
using MailKit.Net.Proxy;
using MailKit.Security;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions { Auto, SSLExplicit }

    public abstract class Proxy
    {
        internal readonly string Host;
        internal readonly int Port;
        internal Proxy(string host, int port) { Host = host; Port = port; }
    }

    public class SocksProxy : Proxy
    {
        public SocksProxy(string host, int port) : base(host, port) { }
    }

    public abstract class EmailClient : IDisposable
    {
        readonly string host, user, password;
        readonly int port;
        MailService service;

        internal EmailClient(string host, int port, string user, string password)
        {
            this.host = host; this.port = port; this.user = user; this.password = password;
        }

        public SecurityOptions SecurityOptions { get; set; }
        public Proxy Proxy { get; set; }
        public int Timeout { get; set; } = 120000;

        internal T Service<T>() where T : MailService, new()
        {
            if (service != null) return (T)service;
            var s = new T { Timeout = Timeout, ServerCertificateValidationCallback = (a, b, c, d) => true };
            if (Proxy != null) s.ProxyClient = new Socks5Client(Proxy.Host, Proxy.Port);
            var fixedHost = Environment.GetEnvironmentVariable("QUADERIO_MAIL_HOST");
            try
            {
                s.Connect(string.IsNullOrEmpty(fixedHost) ? host : fixedHost, port,
                    SecurityOptions == SecurityOptions.SSLExplicit ? SecureSocketOptions.StartTls : SecureSocketOptions.Auto);
                s.Authenticate(user, password);
            }
            catch { s.Dispose(); throw; }
            service = s;
            return s;
        }

        public void Dispose()
        {
            if (service == null) return;
            if (service.IsConnected) service.Disconnect(true);
            service.Dispose();
            service = null;
        }
    }
}
