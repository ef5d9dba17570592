// Stand-in for Aspose.Email's Pop3Client: hands on to MailKit.
using System;
using System.Collections.Generic;
using System.Linq;
using MimeKit;

namespace Aspose.Email.Clients.Pop3
{
    public class Pop3Client : EmailClient
    {
        public Pop3Client(string host, int port, string user, string password) : base(host, port, user, password) { }

        MailKit.Net.Pop3.Pop3Client Client => Service<MailKit.Net.Pop3.Pop3Client>();

        public Pop3MailboxInfo GetMailboxInfo() => new Pop3MailboxInfo(Client.Count);

        // Reads each message's header (TOP n 0).
        public List<Pop3MessageInfo> ListMessages() => Enumerable.Range(0, Client.Count).Select(i =>
        {
            MailMessage m;
            using (var s = Client.GetStream(i, true)) m = new MailMessage(MimeMessage.Load(s));
            return new Pop3MessageInfo { SequenceNumber = i + 1, Subject = m.Subject, From = m.From, To = m.To, Date = m.Date };
        }).ToList();

        public void SaveMessage(int sequenceNumber, string path) => Client.GetMessage(sequenceNumber - 1).WriteTo(path);

        // As in POP3, the deletion takes effect when the client disconnects (Dispose).
        public void DeleteMessage(int sequenceNumber) => Client.DeleteMessage(sequenceNumber - 1);
    }

    public class Pop3MailboxInfo
    {
        internal Pop3MailboxInfo(int count) { MessageCount = count; }
        public int MessageCount { get; }
    }

    // Message summary as the filters read it.
    public class Pop3MessageInfo
    {
        public int SequenceNumber { get; set; }
        public string Subject { get; set; }
        public MailAddressCollection From { get; set; }
        public MailAddressCollection To { get; set; }
        public DateTime Date { get; set; }
    }
}
