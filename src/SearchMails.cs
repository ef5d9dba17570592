using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.PersonalInfo;

namespace QuadeRio
{
    /// <summary>Picks mailboxes from a list with check boxes and a search box; OK hands back the ticked ones.</summary>
    public class SearchMails : Form
    {
        public string strMessageBoxCaption = string.Empty;
        public int iListViewSelectedIndex;
        public int iButtonPressed;
        public List<string> strAccountsSelected = new List<string>();
        public List<string> strUserName = new List<string>();

        readonly List<string> names = new List<string>();
        readonly List<string> addresses = new List<string>();
        readonly bool[] ticked;
        bool filling;
        readonly TextBox txtSearch = new TextBox { Dock = DockStyle.Top };
        readonly ListView lvMailboxes = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true };

        // accountAction is the provider code; destination is true when picking destination mailboxes.
        public SearchMails(Contact[] mailboxes, int accountAction, bool destination)
        {
            iListViewSelectedIndex = accountAction;
            foreach (Contact mailbox in mailboxes ?? new Contact[0])
            {
                if (mailbox == null || mailbox.EmailAddresses.Count == 0)
                    continue;
                string address = ((MailAddress)mailbox.EmailAddresses[0]).Address;
                if (address.IndexOf("/o=", 0, StringComparison.OrdinalIgnoreCase) == 0 && mailbox.EmailAddresses.Count > 1)
                    address = ((MailAddress)mailbox.EmailAddresses[1]).Address;
                names.Add(mailbox.DisplayName ?? "");
                addresses.Add(address.Split(',')[0]);
            }
            ticked = new bool[names.Count];

            Label lblPrompt = new Label { Dock = DockStyle.Top, Height = 34, Padding = new Padding(0, 4, 0, 0) };
            lblPrompt.Text = (destination ? "Tick the destination mailboxes." : "Tick the mailboxes to back up.")
                + " Type in the box below to search by name or address.";
            Button btnOK = new Button { Text = "OK" };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            lvMailboxes.Columns.Add("Name", 220);
            lvMailboxes.Columns.Add("Email Address", 250);
            lvMailboxes.ItemChecked += (s, e) => { if (!filling) ticked[(int)e.Item.Tag] = e.Item.Checked; };
            txtSearch.TextChanged += (s, e) => FillList();
            btnOK.Click += btnOK_Click;

            Controls.AddRange(new Control[] { lvMailboxes, txtSearch, lblPrompt, pnlButtons });
            Padding = new Padding(8);
            ClientSize = new Size(520, 420);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FillList();
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = strMessageBoxCaption;
            base.OnLoad(e);
        }

        void FillList()
        {
            filling = true;
            lvMailboxes.BeginUpdate();
            lvMailboxes.Items.Clear();
            string filter = txtSearch.Text.Trim();
            for (int i = 0; i < names.Count; i++)
                if ((names[i] + " " + addresses[i]).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    lvMailboxes.Items.Add(new ListViewItem(new[] { names[i], addresses[i] }) { Tag = i, Checked = ticked[i] });
            lvMailboxes.EndUpdate();
            filling = false;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            strUserName.Clear();
            strAccountsSelected.Clear();
            for (int i = 0; i < names.Count; i++)
                if (ticked[i])
                {
                    strUserName.Add(names[i]);
                    strAccountsSelected.Add(addresses[i]);
                }
            if (strAccountsSelected.Count == 0)
            {
                MessageBox.Show("Select at least one mailbox.", strMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            iButtonPressed = 2;
            DialogResult = DialogResult.OK;
        }
    }
}
