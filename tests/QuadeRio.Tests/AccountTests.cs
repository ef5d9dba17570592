using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace QuadeRio.Tests
{
    public class AccountTests
    {
        internal static Wizard SignIn(int product, string server, string user, string password)
        {
            Wizard wizard = Ui.Start();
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
            using (Wizard wizard = SignIn(12, "127.0.0.1", user, "secret"))
            {
                string[] tree = Tree(wizard);
                Assert.Contains(tree, text => text.StartsWith("INBOX") && text.Contains("2"));
                Assert.Contains(tree, text => text.StartsWith("Work") && text.Contains("1"));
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
