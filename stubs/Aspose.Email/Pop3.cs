// Stand-in for Aspose.Email's Pop3Client: hands on to MailKit.
using System;

namespace Aspose.Email.Clients.Pop3
{
    public class Pop3Client : EmailClient
    {
        public Pop3Client(string host, int port, string user, string password) : base(host, port, user, password) { }

        public Pop3MailboxInfo GetMailboxInfo() => new Pop3MailboxInfo(Service<MailKit.Net.Pop3.Pop3Client>().Count);
    }

    public class Pop3MailboxInfo
    {
        internal Pop3MailboxInfo(int count) { MessageCount = count; }
        public int MessageCount { get; }
    }

    // Message summary as the filters read it.
    public class Pop3MessageInfo
    {
        public string Subject { get; set; }
        public MailAddressCollection From { get; set; }
        public MailAddressCollection To { get; set; }
        public DateTime Date { get; set; }
    }
}
