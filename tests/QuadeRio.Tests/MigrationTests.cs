using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace QuadeRio.Tests
{
    public class MigrationTests
    {
        /// <summary>The subjects of the messages in an account's folder and the folders below it on the local server.</summary>
        static string[] Subjects(string account, string folder)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_MAIL_DIR"), "mail", account);
            return Directory.GetDirectories(dir, "." + folder.Replace('/', '.') + "*").SelectMany(sub => new[] { "new", "cur" }.SelectMany(box => Directory.GetFiles(Path.Combine(sub, box))))
                .Select(file => File.ReadLines(file).First(line => line.StartsWith("Subject: ")).Substring(9)).OrderBy(s => s).ToArray();
        }

        /// <summary>Signs in to a source account, ticks its whole tree and picks an output.</summary>
        static Wizard Source(int product, string server, string user, string password, int output)
        {
            Wizard wizard = AccountTests.SignIn(product, server, user, password);
            AccountTests.Tree(wizard);
            Tick(Members.Get<TreeView>(wizard, "treeView1").Nodes);
            Members.Get<ObjectListView>(wizard, "olvFunctions").SelectedIndex = output;
            return wizard;
        }

        internal static void Tick(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = node.Nodes.Count == 0;
                Tick(node.Nodes);
            }
        }

        /// <summary>Sets the output code as picking it in the output list does.</summary>
        static void Code(Wizard wizard, int code) => Members.Set(wizard, "SelectedSource", code);

        /// <summary>Waits for the copy thread to end, so that its summary box is closed before the form is.</summary>
        static bool CopyEnds(Wizard wizard) => Ui.Until(() => !Members.Get<System.Threading.Thread>(wizard, "t1").IsAlive, 60);

        static void Target(Wizard wizard, string user, string password, string folder)
        {
            Members.Get<TabControl>(wizard, "wizardTabControl").SelectedTab = Members.Get<TabPage>(wizard, "destinationTabPage");
            Members.Get<TextBox>(wizard, "txtUn").Text = user;
            Members.Get<TextBox>(wizard, "txtPd").Text = password;
            Members.Get<TextBox>(wizard, "destinationTextBox").Text = folder;
        }

        /// <summary>Through Aspose (GmailOption), and through Chilkat (IMAPOption), which goes on past its
        /// refused UnlockComponent because the code ignores the result.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ImapFoldersAreCopiedUnderTheTargetFolder(bool chilkat)
        {
            string source = MailServer.Account("secret");
            MailServer.Put(source, "INBOX", "one", "first");
            MailServer.Put(source, "Work", "two", "second");
            MailServer.Put(source, "Work/2025", "three", "third");
            string target = MailServer.Account("other");
            MailServer.Put(target, "$String:28965", "probe", "the folder the target check looks at");
            using (Wizard wizard = Source(12, "127.0.0.1", source, "secret", 18))
            {
                Target(wizard, target, "other", "Backup");
                Members.Get<CheckBox>(wizard, "cb_UseChilkat").Checked = chilkat;
                Members.Get<Button>(wizard, "cmdSearch").PerformClick();
                bool done = Ui.Until(() => Subjects(target, "Backup/" + source).Length == 3, 60);
                Assert.True(done, string.Join("|", Ui.Messages));
                Assert.Equal(new[] { "one", "three", "two" }, Subjects(target, "Backup/" + source));
                Assert.True(CopyEnds(wizard));
            }
        }

        [Fact]
        public void CancelStopsARunningCopyBeforeTheNextFolder()
        {
            string source = MailServer.Account("secret");
            for (int n = 0; n < 25; n++)
            {
                MailServer.Put(source, "INBOX", "in" + n, "body");
                MailServer.Put(source, "Work", "work" + n, "body");
            }
            string target = MailServer.Account("other");
            MailServer.Put(target, "$String:28965", "probe", "the folder the target check looks at");
            using (Wizard wizard = Source(12, "127.0.0.1", source, "secret", 18))
            {
                Target(wizard, target, "other", "Backup");
                Button search = Members.Get<Button>(wizard, "cmdSearch");
                search.PerformClick();
                Assert.True(Ui.Until(() => Directory.Exists(Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_MAIL_DIR"), "mail", target, ".Backup." + source)) && Subjects(target, "Backup/" + source).Length > 0, 60), string.Join("|", Ui.Messages));
                search.PerformClick();
                Assert.True(CopyEnds(wizard));
                Assert.InRange(Subjects(target, "Backup/" + source).Length, 1, 25);
            }
        }

        /// <summary>Code 19 (Office 365) and, behind the removal of entries 24 to 31, code 25 (an Exchange server by host).</summary>
        [Theory]
        [InlineData(19)]
        [InlineData(25)]
        public void ImapFoldersAreCopiedIntoAnExchangeMailbox(int code)
        {
            string source = MailServer.Account("secret");
            MailServer.Put(source, "INBOX", "one", "first");
            MailServer.Put(source, "Work", "two", "second");
            string mailbox = Exchange.Mailbox("Inbox", 0);
            using (Wizard wizard = Source(12, "127.0.0.1", source, "secret", 19))
            {
                Code(wizard, code);
                Target(wizard, mailbox, "secret", "Backup");
                Members.Get<TextBox>(wizard, "txtpt").Text = "127.0.0.1";
                Members.Get<CheckBox>(wizard, "cb_UseMailboxRoot").Checked = true;
                Members.Get<Button>(wizard, "cmdSearch").PerformClick();
                string folder = Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_EWS_ROOT"), mailbox, "Backup");
                Func<string[]> subjects = () => Directory.Exists(folder) ? Directory.GetFiles(folder, "*.eml", SearchOption.AllDirectories)
                    .Select(file => File.ReadLines(file).First(line => line.StartsWith("Subject: ")).Substring(9)).OrderBy(t => t).ToArray() : new string[0];
                Assert.True(Ui.Until(() => subjects().Length == 2, 60), string.Join("|", Ui.Messages));
                Assert.Equal(new[] { "one", "two" }, subjects());
                Assert.True(CopyEnds(wizard));

                // A second search with another mailbox's wrong password signs in anew: it fails
                // and copies nothing, with the earlier session or the new one.
                string other = Exchange.Mailbox("Inbox", 0);
                File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_EWS_ROOT"), other, ".password"), "secret");
                Target(wizard, other, "wrong", "Backup");
                Members.Get<Button>(wizard, "cmdSearch").PerformClick();
                Assert.True(Ui.Until(() => !Members.Get<System.ComponentModel.BackgroundWorker>(wizard, "exportBackgroundWorker").IsBusy, 60));
                Assert.True(CopyEnds(wizard));
                Assert.Contains(Ui.Messages, text => text.Contains("Please provide correct Server name, Login Id or Password"));
                Assert.Equal(2, subjects().Length);
                Assert.False(Directory.Exists(Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_EWS_ROOT"), other, "Backup")));
            }
        }

        // Code 24 (Office 365 mailboxes) begins behind the removal of entries 24 to 31.
        [Fact]
        public void MappedSourceMailboxesGoToTheirDestinations()
        {
            string root = Environment.GetEnvironmentVariable("QUADERIO_EWS_ROOT");
            string user = Exchange.Mailbox("Inbox", 1);
            // The other account's name begins with the first's.
            string other = user + ".au";
            Directory.Move(Path.Combine(root, Exchange.Mailbox("Archive", 2)), Path.Combine(root, other));
            string first = Exchange.Mailbox("Inbox", 0);
            string second = Exchange.Mailbox("Inbox", 0);
            System.Action<Form> pick = dialog =>
            {
                foreach (ListViewItem item in dialog.Controls.OfType<ListView>().Single().Items)
                    item.Checked = item.SubItems[1].Text == user || item.SubItems[1].Text == other;
                Members.Call(dialog, "btnOK_Click", dialog, EventArgs.Empty);
            };
            using (Wizard wizard = AccountTests.SignIn(41, "127.0.0.1", user, "secret", pick))
            {
                AccountTests.Tree(wizard);
                Tick(Members.Get<TreeView>(wizard, "treeView1").Nodes);
                Code(wizard, 24);
                Target(wizard, first, "secret", "Backup");
                Members.Get<CheckBox>(wizard, "DateChkBox").Checked = true;
                Members.Get<CheckBox>(wizard, "cb_UseMailboxRoot").Checked = true;
                Members.Get<Button>(wizard, "cmdSearch").PerformClick();
                DataGridView grid = Members.Get<DataGridView>(wizard, "exchangeFolderListGrid");
                Assert.True(Ui.Until(() => grid.Rows.Count == 2 && Members.Get<Button>(wizard, "btnMapAccountsNext").Enabled, 60), string.Join("|", Ui.Messages));
                ContextMenuStrip menu = Members.Get<ContextMenuStrip>(wizard, "contextMenuStrip1");
                foreach (var pair in new[] { Tuple.Create(user, first), Tuple.Create(other, second) })
                {
                    int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == pair.Item1).Index;
                    menu.Tag = row;
                    menu.Items.Cast<ToolStripItem>().Single(item => item.Text.Contains(pair.Item2)).PerformClick();
                }
                Members.Get<Button>(wizard, "continueButton").PerformClick();
                Func<string, int> count = mailbox => Directory.GetFiles(Path.Combine(root, mailbox), "*.eml", SearchOption.AllDirectories).Length;
                Assert.True(Ui.Until(() => count(first) == 1 && count(second) == 2, 60), string.Join("|", Ui.Messages));
                Assert.True(CopyEnds(wizard));
            }
        }

        [Fact]
        public void WrongTargetPasswordShowsTheFailureAndResetsThePage()
        {
            string source = MailServer.Account("secret");
            string target = MailServer.Account("other");
            using (Wizard wizard = Source(12, "127.0.0.1", source, "secret", 20))
            {
                Target(wizard, target, "wrong", "Backup");
                Button search = Members.Get<Button>(wizard, "cmdSearch");
                search.PerformClick();
                Assert.True(Ui.Until(() => !Members.Get<System.ComponentModel.BackgroundWorker>(wizard, "exportBackgroundWorker").IsBusy, 120), string.Join("|", Ui.Messages));
                Assert.Contains(Ui.Messages, text => text.Contains("$String:41954"));
                Assert.True(Members.Get<TextBox>(wizard, "txtUn").Enabled);
                Assert.Equal("Search", search.Text);
                Assert.Null(Members.Get<System.Threading.Thread>(wizard, "t1"));
            }
        }

        /// <summary>The copy itself (Generar) through Chilkat and through MailBee, with the values the target
        /// check keeps, when the target refuses the sign-in: the failure is shown, not the summary.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ACopyWhoseSignInFailsShowsNoSummary(bool chilkat)
        {
            string target = MailServer.Account("other");
            using (Wizard wizard = Ui.Start())
            {
                Target(wizard, target, "wrong", "Backup");
                Members.Get<CheckBox>(wizard, "cb_UseChilkat").Checked = chilkat;
                Members.Set(wizard, "intTargetClientType", 1);
                Members.Set(wizard, "strTargetHost", "127.0.0.1");
                Members.Set(wizard, "intTargetPort", 993);
                Members.Set(wizard, "strUserName_dest", target);
                Members.Set(wizard, "strPassword_dest", "wrong");
                Members.Call(wizard, "Generar");
                Assert.NotEmpty(Ui.Messages);
                Assert.DoesNotContain(Ui.Messages, text => text.Contains("$String:20934") || text.Contains("$String:20895"));
            }
        }

        // The MailBee check (ConnectRetryPOP) begins behind the removal of entries 24 to 31: codes
        // 28 and 29 are set as the output list would set them.
        [Fact]
        public void EachCodeTriesItsProvidersHosts()
        {
            string target = MailServer.Account("other");
            using (Wizard wizard = Ui.Start())
            {
                Target(wizard, target, "wrong", "Backup");
                foreach (var pair in new[] { Tuple.Create(18, "imap.gmail.com"), Tuple.Create(28, "imap-mail.outlook.com"), Tuple.Create(29, "imap.coremail.cn") })
                {
                    Code(wizard, pair.Item1);
                    Assert.False((bool)Members.Call(wizard, "ConnectRetryPOP"));
                    Assert.Equal(pair.Item2, Members.Get<string>(wizard, "strTargetHost"));
                }
            }
        }

        [Fact]
        public void TheTargetFolderIsCreatedAsTypedExceptForOutlookCom()
        {
            string target = MailServer.Account("other");
            using (Wizard wizard = Ui.Start())
            {
                Target(wizard, target, "other", "Mail Archive");
                Code(wizard, 21);
                Assert.True((bool)Members.Call(wizard, "ConnectRetryPOP"));
                Assert.Empty(Directory.GetDirectories(Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_MAIL_DIR"), "mail", target), ".Mail*"));
                Code(wizard, 20);
                Assert.True((bool)Members.Call(wizard, "ConnectRetryPOP"));
                Assert.True(Directory.Exists(Path.Combine(Environment.GetEnvironmentVariable("QUADERIO_MAIL_DIR"), "mail", target, ".Mail Archive")));
                Assert.Equal(target, Members.Get<string>(wizard, "strUserName_dest"));
            }
        }

        [Fact]
        public void NavigationButtonsClearAndOptionBox()
        {
            using (Wizard wizard = Ui.Start())
            {
                TabControl pages = Members.Get<TabControl>(wizard, "wizardTabControl");
                Func<string, int> click = name => { Members.Call(Members.Get<Button>(wizard, name), "OnClick", EventArgs.Empty); return pages.SelectedIndex; };
                Func<string, int> handle = name => { Members.Call(wizard, name, wizard, EventArgs.Empty); return pages.SelectedIndex; };
                pages.SelectedIndex = 2;
                Assert.Equal(1, click("backButton"));
                Assert.Equal(2, click("nextButton"));
                Assert.Equal(0, handle("homeLink_Click"));
                Assert.False(Members.Get<Button>(wizard, "backButton").Enabled);
                Assert.Equal(1, handle("newConversionButton_Click"));
                Members.Get<RadioButton>(wizard, "advancedCheckBox").Checked = true;
                Members.Get<CheckBox>(wizard, "filterCheckBox").Checked = true;
                Assert.Equal(3, handle("newConversionButton_Click"));
                Assert.Equal(0, handle("restartButton_Click"));
                Assert.Equal(0, handle("continueButton_Click"));
                Assert.Contains(Ui.Messages, text => text.Contains("$String:56685"));
                TreeView tree = Members.Get<TreeView>(wizard, "treeView1");
                tree.Nodes.Add("account");
                Ui.Reply = DialogResult.Yes;
                handle("btnclear_Click");
                Assert.Empty(tree.Nodes);
                CheckBox option = Members.Get<CheckBox>(wizard, "optionCheckBox");
                Members.Set(wizard, "providerIndex", 5);
                option.Checked = true;
                Assert.Equal("$String:10441", Members.Get<Label>(wizard, "optionLabel").Text);
                Members.Set(wizard, "providerIndex", 12);
                option.Checked = false;
                Assert.Equal(1, Members.Get<int>(wizard, "optionMode"));
            }
        }

        // The addresses are hidden strings (their keys here): each is a program on PATH that records
        // that the shell was started on it.
        [Fact]
        public void LinksHandTheirAddressToTheShell()
        {
            string[] addresses = { "$String:55969", "$String:56056", "$String:56145", "$String:56331", "$String:55477" };
            string dir = Path.Combine(Path.GetTempPath(), "shell" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string record = Path.Combine(dir, "opened");
            foreach (string address in addresses)
            {
                File.WriteAllText(Path.Combine(dir, address), "#!/bin/sh\necho \"$(basename \"$0\")\" >> " + record + "\n");
                System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, address).Replace("$", "\\$")).WaitForExit();
            }
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                using (Wizard wizard = Ui.Start())
                {
                    foreach (string link in new[] { "helpLink", "websiteLink", "supportLink", "buyLink" })
                        Members.Call(wizard, link + "_Click", wizard, EventArgs.Empty);
                    Members.Call(wizard, "purchaseButton_Click", wizard, EventArgs.Empty);
                    Assert.True(Ui.Until(() => File.Exists(record) && File.ReadAllLines(record).Length == 5, 10));
                    Assert.Equal(addresses.OrderBy(a => a), File.ReadAllLines(record).OrderBy(a => a));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
