using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace QuadeRio.Tests
{
    public class AccountTests
    {
        internal static Wizard SignIn(int product, string server, string user, string password, System.Action<System.Windows.Forms.Form> pickMailboxes = null)
        {
            Wizard wizard = Ui.Start();
            Ui.Answer = pickMailboxes;
            Members.Get<CheckBox>(wizard, "chkMailBoxBackup").Checked = pickMailboxes != null;
            Members.Get<TabControl>(wizard, "wizardTabControl").SelectedIndex = 0;
            Members.Get<TextBox>(wizard, "portTextBox").Text = "993";
            Members.Get<ObjectListView>(wizard, "olvProducts").SelectedIndex = product;
            Members.Get<TextBox>(wizard, "serverTextBox").Text = server;
            Members.Get<TextBox>(wizard, "userNameTextBox").Text = user;
            Members.Get<TextBox>(wizard, "passwordTextBox").Text = password;
            Members.Get<Button>(wizard, "btnValidateGet").PerformClick();
            return wizard;
        }

        internal static string[] Tree(Wizard wizard)
        {
            TreeView tree = Members.Get<TreeView>(wizard, "treeView1");
            Assert.True(Ui.Until(() => !Members.Get<System.ComponentModel.BackgroundWorker>(wizard, "loadBackgroundWorker").IsBusy && tree.Nodes.Count > 0), string.Join("|", Ui.Messages));
            return Walk(tree.Nodes).ToArray();
        }

        static System.Collections.Generic.IEnumerable<string> Walk(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node.Text;
                foreach (string text in Walk(node.Nodes))
                    yield return text;
            }
        }

        [Fact]
        public void ImapAccountLoadsItsFoldersWithCounts()
        {
            string user = MailServer.Account("secret");
            MailServer.Put(user, "INBOX", "one", "first");
            MailServer.Put(user, "INBOX", "two", "second");
            MailServer.Put(user, "Work", "three", "third");
            MailServer.Put(user, "Work/A", "four", "fourth");
            // Work/N holds only a folder: the server lists it, after Work/A, but gives it no count.
            MailServer.Put(user, "Work/N/C", "five", "fifth");
            using (Wizard wizard = SignIn(12, "127.0.0.1", user, "secret"))
            {
                string[] tree = Tree(wizard);
                Assert.Contains(tree, text => text.StartsWith("INBOX") && text.Contains("2"));
                Assert.Contains(tree, text => text.StartsWith("Work") && text.Contains("1"));
                Assert.Contains("N. 0", tree);
                Assert.Equal("127.0.0.1", Members.Get<string>(wizard, "imapserveraddr"));
                Assert.Equal(user, Members.Get<string>(wizard, "strAccount"));
            }
        }

        [Fact]
        public void ChoosingAFileSourceShowsItsPathFieldAndDropsTheOutputPages()
        {
            using (Wizard wizard = Ui.Start())
            {
                TabControl tabs = Members.Get<TabControl>(wizard, "wizardTabControl");
                tabs.SelectedIndex = 0;
                Members.Get<ObjectListView>(wizard, "olvProducts").SelectedIndex = 15;
                Assert.Equal(15, Members.Get<int>(wizard, "providerIndex"));
                Assert.True(Members.Get<TextBox>(wizard, "extraTextBox").Visible);
                Assert.True(Members.Get<Button>(wizard, "browseButton").Visible);
                Assert.Equal("$String:9741", Members.Get<Label>(wizard, "extraFieldLabel").Text);
                Assert.Equal(4, tabs.TabPages.Count);
            }
        }
    

        [Fact]
        public void WrongPasswordShowsTheFailureMessage()
        {
            string user = MailServer.Account("secret");
            using (Wizard wizard = SignIn(12, "127.0.0.1", user, "wrong"))
            {
                Assert.Contains(Ui.Messages, text => text.Contains("All reasonable connection attempts failed"));
                Assert.Empty(Members.Get<TreeView>(wizard, "treeView1").Nodes);
            }
        }

        [Fact]
        public void EmptyLoginIsRefusedBeforeConnecting()
        {
            using (Wizard wizard = SignIn(11, "127.0.0.1", "", "secret"))
            {
                Assert.Contains(Ui.Messages, text => text.Contains("Please enter the login and password"));
                Assert.False(Members.Get<System.ComponentModel.BackgroundWorker>(wizard, "loadBackgroundWorker").IsBusy);
            }
        }

        [Fact]
        public void ExchangeMailboxLoadsItsFoldersWithCounts()
        {
            string user = Exchange.Mailbox("Inbox", 2, "Projects", 1);
            using (Wizard wizard = SignIn(41, "127.0.0.1", user, "secret"))
            {
                string[] tree = Tree(wizard);
                Assert.Contains(tree, text => text.StartsWith("Inbox") && text.Contains("2"));
                Assert.Contains(tree, text => text.StartsWith("Projects") && text.Contains("1"));
            }
        }

        [Fact]
        public void Office365MailboxLoadsItsFolders()
        {
            string user = Exchange.Mailbox("Inbox", 1, "Receipts", 2);
            using (Wizard wizard = SignIn(6, "", user, "secret"))
                Assert.Contains(Tree(wizard), text => text.StartsWith("Receipts") && text.Contains("2"));
        }

        [Fact]
        public void ExchangeImpersonationLoadsThePickedMailboxToo()
        {
            string user = Exchange.Mailbox("Inbox", 1);
            string other = Exchange.Mailbox("Archive", 3);
            System.Action<System.Windows.Forms.Form> pick = dialog =>
            {
                foreach (ListViewItem item in dialog.Controls.OfType<ListView>().Single().Items)
                    item.Checked = item.SubItems[1].Text == other;
                Members.Call(dialog, "btnOK_Click", dialog, System.EventArgs.Empty);
            };
            using (Wizard wizard = SignIn(41, "127.0.0.1", user, "secret", pick))
            {
                string[] tree = Tree(wizard);
                Assert.Contains(other, tree);
                Assert.Contains(tree, text => text.StartsWith("Archive") && text.Contains("3"));
            }
        }

        /// <summary>Nothing in the program chooses a POP3 source (mailtypechosen, mailtypename): the fill
        /// begins behind that choice, set here, after an IMAP sign-in to the same account.</summary>
        [Fact]
        public void Pop3TreeShowsTheInboxWithItsCount()
        {
            string user = MailServer.Account("secret");
            MailServer.Put(user, "INBOX", "one", "first");
            MailServer.Put(user, "INBOX", "two", "second");
            using (Wizard wizard = SignIn(12, "127.0.0.1", user, "secret"))
            {
                Tree(wizard);
                Members.Get<TreeView>(wizard, "treeView1").Nodes.Clear();
                Members.Set(wizard, "mailtypechosen", true);
                Members.Set(wizard, "strSourceType", "POP3");
                Members.Set(wizard, "port", 995);
                Members.Get<System.ComponentModel.BackgroundWorker>(wizard, "loadBackgroundWorker").RunWorkerAsync();
                Assert.Contains(Tree(wizard), text => text.StartsWith("Inbox") && text.Contains("2 Mails"));
            }
        }

        /// <summary>The Chilkat fill (mailtype 19) begins behind the licence check that stops its sign-in:
        /// the session is set here as CheckSignIn sets it after that check.</summary>
        [Fact]
        public void ChilkatTreeShowsNestedMailboxesWithTheirCounts()
        {
            string user = MailServer.Account("secret");
            MailServer.Put(user, "Work/Sub", "one", "first");
            using (Wizard wizard = SignIn(12, "127.0.0.1", user, "secret"))
            {
                Tree(wizard);
                Members.Get<TreeView>(wizard, "treeView1").Nodes.Clear();
                Members.Set(wizard, "providerIndex", 19);
                Members.Set(wizard, "imapClient", new Chilkat.Imap { Ssl = true, Port = 993 });
                Members.Set(wizard, "imapaddrFull", "127.0.0.1");
                Members.Get<System.ComponentModel.BackgroundWorker>(wizard, "loadBackgroundWorker").RunWorkerAsync();
                Assert.Contains(Tree(wizard), text => text.Contains("Sub") && text.Contains("1 Mails"));
            }
        }

        [Fact]
        public void ChilkatSignInStopsAtItsLicenceCheck()
        {
            string user = MailServer.Account("secret");
            using (Wizard wizard = SignIn(19, "127.0.0.1", user, "secret"))
            {
                Assert.Contains(Ui.Messages, text => text.Contains("Chilkat License Invalid"));
                Assert.Empty(Members.Get<TreeView>(wizard, "treeView1").Nodes);
            }
        }
    }
}
