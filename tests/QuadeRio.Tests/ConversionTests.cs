using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace QuadeRio.Tests
{
    public class ConversionTests
    {
        /// <summary>An IMAP account with two folders: plain, attachment, HTML-only, plain.</summary>
        static Wizard Loaded(out string user)
        {
            user = MailServer.Account("secret");
            MailServer.Put(user, "INBOX", "alpha", "first body");
            MailServer.Put(user, "INBOX", "beta", "second body", null, "note.txt");
            MailServer.Put(user, "Work", "gamma", null, "<p>html only</p>");
            MailServer.Put(user, "Work", "delta", "fourth body");
            Wizard wizard = AccountTests.SignIn(12, "127.0.0.1", user, "secret");
            AccountTests.Tree(wizard);
            return wizard;
        }

        /// <summary>Ticks every folder below the account, picks the output and destination, presses Convert and waits for the run.</summary>
        static string Convert(Wizard wizard, int output, bool tick = true, string destination = null, Action<Button, string> whileRunning = null)
        {
            destination = destination ?? Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "conv" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
            if (tick)
                foreach (TreeNode node in Members.Get<TreeView>(wizard, "treeView1").Nodes.Cast<TreeNode>().SelectMany(root => root.Nodes.Cast<TreeNode>()).SelectMany(account => account.Nodes.Cast<TreeNode>()))
                    node.Checked = true;
            Members.Get<ObjectListView>(wizard, "olvFunctions").SelectedIndex = output;
            Members.Get<TextBox>(wizard, "destinationTextBox").Text = destination;
            Button convert = Members.Get<Button>(wizard, "convertButton");
            TabControl tabs = Members.Get<TabControl>(wizard, "wizardTabControl");
            tabs.SelectedTab = (TabPage)convert.Parent.Parent;
            convert.PerformClick();
            whileRunning?.Invoke(convert, destination);
            Assert.True(Ui.Until(() => Members.Get<Thread>(wizard, "conversionThread")?.IsAlive != true, 120));
            return destination;
        }

        /// <summary>Converts both folders of a fresh account to the output; returns the written files and the account.</summary>
        static string[] Run(int output, out string user, string file = null, Action<Wizard> options = null)
        {
            using (Wizard wizard = Loaded(out user))
            {
                options?.Invoke(wizard);
                string dir = Convert(wizard, output, true, file == null ? null : Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + file));
                return file == null ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories) : new[] { dir };
            }
        }

        static string Text(string[] files) => string.Join("\n", files.Select(File.ReadAllText));

        [Fact]
        public void MsgFilesOpenInMsgReader()
        {
            string[] files = Run(1, out string user);
            Assert.Equal(4, files.Length);
            Assert.Contains(files, f => f.Contains(user + "/Work/"));
            using (var msg = new MsgReader.Outlook.Storage.Message(files.Single(f => new FileInfo(f).Length == files.Max(g => new FileInfo(g).Length))))
            {
                Assert.Equal("beta", msg.Subject);
                Assert.Contains("second body", msg.BodyText);
                Assert.Equal("note.txt", ((MsgReader.Outlook.Storage.Attachment)msg.Attachments[0]).FileName);
            }
        }

        [Fact]
        public void EmlFilesHoldEveryMessage()
        {
            string all = Text(Run(2, out _));
            foreach (string subject in new[] { "alpha", "beta", "gamma", "delta" })
                Assert.Contains("Subject: " + subject, all);
            Assert.Contains("html only", all);
        }

        /// <summary>The summary opens the output folder in Explorer: here a program on PATH that records its argument.</summary>
        [Fact]
        public void SummaryOpensTheOutputFolderInExplorer()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "shell" + Guid.NewGuid().ToString("N"))).FullName;
            string record = Path.Combine(dir, "opened");
            File.WriteAllText(Path.Combine(dir, "explorer.exe"), "#!/bin/sh\necho \"$1\" >> " + record + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "explorer.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                string folder = Run(2, out _, " out")[0];
                Assert.True(Ui.Until(() => File.Exists(record), 10), string.Join("|", Ui.Messages));
                Assert.Equal(folder, File.ReadAllText(record).Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void MboxFileAFolder()
        {
            string[] files = Run(4, out _);
            Assert.Equal(new[] { "INBOX.mbox", "Work.mbox" }, files.Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(4, Text(files).Split('\n').Count(line => line.StartsWith("From ")));
        }

        [Fact]
        public void HtmlAndMhtPerMessage()
        {
            Assert.Contains("html only", Text(Run(6, out _).Where(f => f.EndsWith(".html")).ToArray()));
            Assert.Equal(4, Run(7, out _).Count(f => f.EndsWith(".mht")));
        }

        [Fact]
        public void PdfsCarryTheTextAndTheTrialWatermark()
        {
            string[] files = Run(5, out _);
            Assert.Equal(4, files.Length);
            // The stamped copy (watermark, embedded attachments) is kept for the message with an attachment.
            var reader = new iTextSharp.text.pdf.PdfReader(files.OrderBy(f => new FileInfo(f).Length).Last());
            string text = System.Text.Encoding.GetEncoding(1252).GetString(reader.GetPageContent(1));
            Assert.Contains(Constants.cnDemoWatermark, text);
            Assert.Contains("second body", text);
        }

        [Fact]
        public void PstStandInHoldsBothFolders()
        {
            string pst = Run(0, out _, ".pst")[0];
            using (var zip = System.IO.Compression.ZipFile.OpenRead(pst))
            {
                Assert.Equal(4, zip.Entries.Count(e => e.Name.EndsWith(".msg")));
                Assert.Contains(zip.Entries, e => e.FullName.Contains("Work/"));
            }
        }

        [Fact]
        public void PstInAMissingFolderShowsTheErrorNotTheSavedNotice()
        {
            string pst = Run(0, out _, "/missing/mail.pst")[0];
            Assert.False(File.Exists(pst));
            Assert.DoesNotContain(Ui.Messages, m => m.Contains("PST Saved to disk"));
            Assert.NotEmpty(Ui.Messages);
        }

        [Fact]
        public void NotesDatabaseGetsADocumentAMessage()
        {
            string[] files = Run(13, out _);
            Assert.Contains(files, f => f.EndsWith("note.txt"));
            Assert.Contains("gamma", Text(files));
        }

        [Fact]
        public void SubjectFilterLeavesOutTheRest()
        {
            string[] files = Run(2, out _, null, wizard =>
            {
                Assert.All(new[] { "cb_Filter", "chkOption1" }, name => Assert.True(Members.Get<TabControl>(wizard, "wizardTabControl").TabPages.Contains((TabPage)Members.Get<CheckBox>(wizard, name).Parent.Parent)));
                Members.Get<CheckBox>(wizard, "cb_Filter").Checked = true;
                Members.Get<CheckBox>(wizard, "chkSubjectFilter").Checked = true;
                Members.Get<TextBox>(wizard, "txtSubjectFilter").Text = "ALP";
            });
            Assert.Contains("Subject: alpha", Assert.Single(files).Length > 0 ? File.ReadAllText(files[0]) : "");
        }

        [Fact]
        public void SubjectFilterWithAColonFindsItsMessage()
        {
            string user = MailServer.Account("secret");
            MailServer.Put(user, "INBOX", "Re: plan", "b");
            MailServer.Put(user, "INBOX", "other", "b");
            using (Wizard wizard = AccountTests.SignIn(12, "127.0.0.1", user, "secret"))
            {
                AccountTests.Tree(wizard);
                Members.Get<CheckBox>(wizard, "cb_Filter").Checked = true;
                Members.Get<CheckBox>(wizard, "chkSubjectFilter").Checked = true;
                Members.Get<TextBox>(wizard, "txtSubjectFilter").Text = "re: PLAN";
                string[] files = Directory.GetFiles(Convert(wizard, 2), "*.eml", SearchOption.AllDirectories);
                Assert.Contains("Subject: Re: plan", File.ReadAllText(Assert.Single(files)));
            }
        }

        /// <summary>The tree writes a subfolder's count as "2025. 1"; the folder asked for is "Travel/2025".</summary>
        [Fact]
        public void NestedImapFolderIsConverted()
        {
            string user = MailServer.Account("secret");
            MailServer.Put(user, "Travel", "trip", "b");
            MailServer.Put(user, "Travel/2025", "older trip", "b");
            using (Wizard wizard = AccountTests.SignIn(12, "127.0.0.1", user, "secret"))
            {
                AccountTests.Tree(wizard);
                MigrationTests.Tick(Members.Get<TreeView>(wizard, "treeView1").Nodes);
                string[] files = Directory.GetFiles(Convert(wizard, 2, false), "*.eml", SearchOption.AllDirectories);
                Assert.Contains("Subject: older trip", File.ReadAllText(Assert.Single(files, f => f.Contains("/Travel/2025/"))));
                Assert.Equal(2, files.Length);
            }
        }

        [Fact]
        public void TickedSubjectFilterWithNoTextStartsNothing()
        {
            string[] files = Run(2, out _, null, wizard =>
            {
                Members.Get<CheckBox>(wizard, "cb_Filter").Checked = true;
                Members.Get<CheckBox>(wizard, "chkSubjectFilter").Checked = true;
            });
            Assert.Empty(files);
            Assert.Equal(new[] { "$String:54764" }, Ui.Messages.Select(m => m.Trim()));
        }

        [Fact]
        public void ExchangeMailboxToMsgWithContactAndEventRows()
        {
            string user = Exchange.Mailbox("Inbox", 1, "Receipts", 1, "Contacts", 0, "Calendar", 0);
            string root = Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_EWS_ROOT"), user);
            File.WriteAllText(Path.Combine(root, "Contacts", "ann.vcf"), "BEGIN:VCARD\r\nVERSION:3.0\r\nFN:Ann Lee\r\nN:Lee;Ann;;;\r\nEMAIL:ann@example.com\r\nNOTE:Say \"hi\"\\nBye\r\nEND:VCARD\r\n");
            File.WriteAllText(Path.Combine(root, "Calendar", "plan.ics"), "BEGIN:VCALENDAR\r\nBEGIN:VEVENT\r\nSUMMARY:Planning\r\nDTSTART:20260302T100000Z\r\nDTEND:20260302T110000Z\r\nLOCATION:Room 4\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
            using (Wizard wizard = AccountTests.SignIn(41, "127.0.0.1", user, "secret"))
            {
                AccountTests.Tree(wizard);
                MigrationTests.Tick(Members.Get<TreeView>(wizard, "treeView1").Nodes);
                string[] files = Directory.GetFiles(Convert(wizard, 1, false), "*", SearchOption.AllDirectories);
                Assert.True(4 == files.Count(f => f.EndsWith(".msg")), string.Join("|", files.Concat(Ui.Messages)));
                string rows = Text(files.Where(f => f.EndsWith(".csv")).ToArray());
                foreach (string field in new[] { "Ann", "Lee", "ann@example.com", "Planning", "Room 4", "\"Say \"\"hi\"\"\nBye\"" })
                    Assert.Contains(field, rows);
            }
        }

        /// <summary>The IMAP filter reads the server's arrival date: the files' times are set.</summary>
        [Fact]
        public void DateFilterKeepsFromInclusiveToExclusive()
        {
            string user = MailServer.Account("secret");
            foreach (var put in new[] { ("february", new DateTime(2026, 2, 20)), ("march", new DateTime(2026, 3, 1)), ("april", new DateTime(2026, 4, 1)) })
            {
                MailServer.Put(user, "INBOX", put.Item1, "body");
                string file = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_MAIL_DIR"), "mail", user, "new")).Single(f => File.ReadAllText(f).Contains("Subject: " + put.Item1));
                File.SetLastWriteTime(file, put.Item2);
            }
            using (Wizard wizard = AccountTests.SignIn(12, "127.0.0.1", user, "secret"))
            {
                AccountTests.Tree(wizard);
                Members.Get<CheckBox>(wizard, "cb_Filter").Checked = true;
                Members.Get<CheckBox>(wizard, "chsetMessageDate").Checked = true;
                Members.Get<DateTimePicker>(wizard, "dtp_MsgStartDate").Value = new DateTime(2026, 3, 1);
                Members.Get<DateTimePicker>(wizard, "dtp_MsgEndDate").Value = new DateTime(2026, 4, 1);
                string all = Text(Directory.GetFiles(Convert(wizard, 2), "*", SearchOption.AllDirectories));
                Assert.Contains("Subject: march", all);
                Assert.DoesNotContain("Subject: february", all);
                Assert.DoesNotContain("Subject: april", all);
            }
        }

        [Fact]
        public void StopEndsARunningConversionBeforeTheNextFolder()
        {
            string user = MailServer.Account("secret");
            for (int n = 0; n < 25; n++)
            {
                MailServer.Put(user, "INBOX", "in" + n, "body");
                MailServer.Put(user, "Work", "work" + n, "body");
            }
            using (Wizard wizard = AccountTests.SignIn(12, "127.0.0.1", user, "secret"))
            {
                AccountTests.Tree(wizard);
                Ui.Reply = DialogResult.Yes;
                string dir = Convert(wizard, 2, true, null, (convert, destination) =>
                {
                    Ui.Until(() => Directory.GetFiles(destination, "*.eml", SearchOption.AllDirectories).Length > 0, 60);
                    convert.PerformClick();
                });
                Assert.InRange(Directory.GetFiles(dir, "*.eml", SearchOption.AllDirectories).Length, 1, 25);
                // The next run is not stopped by the earlier answer.
                Assert.Equal(50, Directory.GetFiles(Convert(wizard, 2), "*.eml", SearchOption.AllDirectories).Length);
            }
        }

        /// <summary>The browsed destination folder and the run's log header carry the date as year, month, day.</summary>
        [Fact]
        public void BrowsedFolderAndLogHeaderCarryTheMonth()
        {
            using (Wizard wizard = Loaded(out _))
            {
                string day = DateTime.Now.ToString("yyyyMMdd_");
                Members.Get<ObjectListView>(wizard, "olvFunctions").SelectedIndex = 2;
                Members.Get<FolderBrowserDialog>(wizard, "destinationFolderBrowserDialog").SelectedPath = Path.GetTempPath();
                Ui.Answer = dialog => dialog.DialogResult = DialogResult.OK;
                Members.Call(wizard, "browsebtn_Click", wizard, EventArgs.Empty);
                string destination = Members.Get<TextBox>(wizard, "destinationTextBox").Text;
                Assert.Contains("$String:55683" + day, destination);
                Convert(wizard, 2, true, destination);
                Assert.StartsWith(day, Members.Get<string>(wizard, "strConversionTime"));
            }
        }

        /// <summary>Output 13's save dialog shows OLM files; a later output 0 save dialog has its own filter back.</summary>
        [Fact]
        public void OlmFilterHoldsForOutput13Only()
        {
            using (Wizard wizard = Ui.Start())
            {
                SaveFileDialog save = Members.Get<SaveFileDialog>(wizard, "destinationSaveFileDialog");
                var filters = new System.Collections.Generic.List<string>();
                Ui.Answer = dialog => { filters.Add(save.Filter); dialog.DialogResult = DialogResult.Cancel; };
                foreach (int output in new[] { 13, 0 })
                {
                    Members.Get<ObjectListView>(wizard, "olvFunctions").SelectedIndex = output;
                    Members.Call(wizard, "browsebtn_Click", wizard, EventArgs.Empty);
                }
                Assert.Equal(new[] { "Outlook for mac file|*.olm", "" }, filters.Distinct());
            }
        }

        [Fact]
        public void StartBackupConvertsTheTickedFolders()
        {
            using (Wizard wizard = Loaded(out _))
            {
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "start" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
                MigrationTests.Tick(Members.Get<TreeView>(wizard, "treeView1").Nodes);
                Members.Get<ObjectListView>(wizard, "olvFunctions").SelectedIndex = 2;
                Members.Get<TextBox>(wizard, "destinationTextBox").Text = dir;
                Members.Call(wizard, "btStart_Click", wizard, EventArgs.Empty);
                Assert.True(Ui.Until(() => Members.Get<Thread>(wizard, "conversionThread")?.IsAlive == false, 120));
                Assert.Equal(4, Directory.GetFiles(dir, "*.eml", SearchOption.AllDirectories).Length);
            }
        }

        [Fact]
        public void ConvertWithNoFolderTickedShowsTheMessage()
        {
            using (Wizard wizard = Loaded(out _))
            {
                Convert(wizard, 2, false);
                Assert.Equal(new[] { "$String:54514" }, Ui.Messages.Select(m => m.Trim()));
            }
        }

        /// <summary>No output entry starts it: run on the ticked folders as btnConvert_Click leaves them. The EML
        /// are written, the .emailr archive stops at Chilkat Zip's refused UnlockComponent and the EML stay.</summary>
        [Fact]
        public void ArchiveStopsAtTheRefusedZipLicence()
        {
            using (Wizard wizard = Loaded(out string user))
            {
                string dir = Convert(wizard, 2);
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    File.Delete(file);
                Members.Call(wizard, "ArchiveResultsAndNotify");
                Assert.Equal(4, Directory.GetFiles(dir, "*.eml", SearchOption.AllDirectories).Length);
                Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(dir), "*.emailr", SearchOption.AllDirectories).Concat(Directory.GetFiles(dir, "*.emailr", SearchOption.AllDirectories)));
            }
        }

        /// <summary>Output 26 (behind the removal of entries 24 to 31), run on the ticked folders as btnConvert_Click leaves
        /// them: a message's page holds its text fields encoded, the recipients as closed arrays and every attachment.</summary>
        [Fact]
        public void MessageFolderPageHoldsTheFieldsAndAttachments()
        {
            string user = MailServer.Account("secret");
            MailServer.Put(user, "INBOX", "Use \"<br>\" here", "body", null, "\"Q&A <1>.txt\"");
            string file = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_MAIL_DIR"), "mail", user, "new")).Single();
            string text = File.ReadAllText(file), end = "--" + text.Substring(text.IndexOf("boundary=") + 9, 33) + "--";
            File.WriteAllText(file, text.Replace("To: Bob <bob@example.com>", "To: Bob <bob@example.com>, \"Al Lee\"@example.com\r\nCc: Dee <dee@example.com>")
                .Replace(end, end.Substring(0, end.Length - 2) + "\r\nContent-Type: application/octet-stream\r\nContent-Disposition: attachment\r\n\r\nraw\r\n" + end));
            using (Wizard wizard = AccountTests.SignIn(12, "127.0.0.1", user, "secret"))
            {
                AccountTests.Tree(wizard);
                string dir = Convert(wizard, 2);
                Directory.Delete(dir, true);
                Directory.CreateDirectory(dir);
                Members.Set(wizard, "SelectedSource", 26);
                Members.Set(wizard, "appFolder", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
                Members.Call(wizard, "WorkerlvThreadHTML");
                string page = File.ReadAllText(Assert.Single(Directory.GetFiles(dir, "Message_*", SearchOption.AllDirectories)));
                Assert.Contains("TextfieldSub:Use &quot;&lt;br&gt;&quot; here<", page);
                Assert.Contains("\"to\": [{\"addr\":\"bob@example.com\",\"name\":\"bob\",\"correct\":\"true\",\"type\":\"EmailEntry\"},{\"addr\":\"&quot;Al Lee&quot;@example.com\",", page);
                Assert.Contains("\"EmailEntry\"}],\"addressee\"", page);
                Assert.Contains("\"cc\": [{\"addr\":\"dee@example.com\"", page);
                Assert.DoesNotContain("\"cc\":[]", page);
                Assert.Contains("#\"Q&amp;A &lt;1&gt;.txt\"#", page);
                Assert.Contains("TextfieldUtc:2026-3-2 10:0:0<", page);
                Assert.Contains("TextfieldGmt:2026-3-2 10:0:0<", page);
            }
        }

        /// <summary>The ten layouts of namingComboBox: which of sender (A), subject (P) and year (Y) each name holds, in order.</summary>
        [Fact]
        public void NamingLayoutsOrderSenderSubjectAndDate()
        {
            string eml = Path.GetTempFileName();
            File.WriteAllText(eml, "From: Ann Lee <ann@example.com>\r\nTo: bob@example.com\r\nSubject: Plan: A\r\nDate: Tue, 3 Mar 2026 14:05:06 +0000\r\n\r\nbody\r\n");
            var mail = Aspose.Email.MailMessage.Load(eml);
            string[] orders = { "PY", "APY", "APY", "YAP", "YAP", "Y", "AY", "YPA", "YAP", "" }; // 9: the message number alone
            using (Wizard wizard = Ui.Start())
                for (int layout = 0; layout < 10; layout++)
                {
                    Members.Get<ComboBox>(wizard, "namingComboBox").SelectedIndex = layout;
                    string name = (string)Members.Call(wizard, "createFileName_cust_MapiMessage", Aspose.Email.Mapi.MapiMessage.FromMailMessage(mail), mail, 7, "_");
                    string order = string.Concat(new[] { ("A", "Ann Lee"), ("P", "Plan_ A"), ("Y", "2026") }.Where(p => name.Contains(p.Item2)).OrderBy(p => name.IndexOf(p.Item2)).Select(p => p.Item1));
                    Assert.Equal(orders[layout], order);
                }
        }
    }
}
