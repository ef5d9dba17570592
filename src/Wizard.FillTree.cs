/*
 * Builds the wizard's folder tree for the selected mail account and then calls loadmailfolders.
 * FillTree branches on mailtype and on two other settings. The Exchange Web Services paths either
 * impersonate each address in ewsusers on one client or read only the logged-in mailbox. The other
 * paths use a Chilkat IMAP session held in the imap field, an Aspose POP3 inbox, or Aspose IMAP
 * folders; the last two hand off to other fill methods when intSourceClientType is 1. Every node is
 * added through treeView1.Invoke with the Add1 delegate, and the new node is then read back from
 * the shared currentnode field. Labels carry a message count, such as "Inbox  (12 Mails)", and the
 * stopit flag ends folder loops early.
 */
using System;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Pop3;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Failures are caught at several levels. Most end in a warning box followed by
        /// loadmailfolders, so the wizard can go on with whatever was added. The outer catch of the
        /// mailtype 19 path is empty, so an exception thrown there ends the method silently.
        /// Control.Invoke runs Add1 on the thread that owns treeView1 and waits for it to return,
        /// which is why currentnode can be read on the very next line.
        /// </summary>
        public void FillTree()
        {
            // Mailtypes 41, 75 and 90 connect to ewsserver and pass the domain. The branch for 5,
            // 6 and 74 below is built the same way but uses ewsserver2007 with no domain.
            if (mailtype == 41 || mailtype == 75 || mailtype == 90)
            {
                // With loginxp checked, one client is created and each entry of ewsusers is
                // impersonated on it in turn. Each user gets a branch under a single machine-name
                // root node.
                if (loginxp.Checked)
                {
                    try
                    {
                        // A single client serves every user in the loop. If it cannot be created,
                        // the outermost catch shows a general warning and still calls
                        // loadmailfolders.
                        IEWSClient client = EWSClient.GetEWSClient(this.ewsserver, this.username, this.password, this.domain);
                        // A null parent makes the machine node a top-level node. The user nodes
                        // below all hang from it through the machine variable.
                        treeView1.Invoke(new Add(Add1), new Object[] { null, Environment.MachineName, 24, 24 });
                        TreeNode machine = currentnode;
                        // If ewsusers is empty, only the machine node is added before
                        // loadmailfolders runs.
                        for (int i = 0; i < ewsusers.Count; i++)
                        {
                            // This per-user try wraps everything for one address. If the user node
                            // cannot be added or GetMailboxInfo throws, a warning naming that
                            // address is shown and the loop moves on to the next user.
                            try
                            {
                                treeView1.Invoke(new Add(Add1), new Object[] { machine, ewsusers[i], 25, 25 });
                                TreeNode mainfather = currentnode;
                                // Tag holds the same address string the node shows.
                                mainfather.Tag = ewsusers[i];

                                try
                                {
                                    // A failed impersonation is ignored, and processing of this
                                    // user continues with the calls below.
                                    client.ImpersonateUser(ItemChoice.SmtpAddress, ewsusers[i]);
                                }
                                catch (System.Exception)
                                {

                                }
                                // This call sits outside any inner try, so its failure skips the
                                // whole user and lands in the per-user catch.
                                ExchangeMailboxInfo client_mailboxinfo = client.GetMailboxInfo(ewsusers[i]);

                                try
                                {
                                    // calendaritem, contactsitem and tasksitem are fields
                                    // overwritten for every user. After the loop they hold the
                                    // lists of the last user whose listing succeeded. A failed
                                    // listing leaves the earlier value in place.
                                    calendaritem = client.ListItems(client_mailboxinfo.CalendarUri);
                                }
                                catch
                                {

                                }
                                try
                                {
                                    contactsitem = client.ListItems(client_mailboxinfo.ContactsUri);
                                }
                                catch
                                {

                                }
                                try
                                {
                                    tasksitem = client.ListItems(client_mailboxinfo.TasksUri);
                                }
                                catch
                                {

                                }
                                // The mailbox root is only a starting point and gets no node
                                // itself. Its direct subfolders become children of the user node.
                                string DistinguishedFolderName_loc = client_mailboxinfo.RootUri;
                                try
                                {
                                    ExchangeFolderInfo folderinfo = client.GetFolderInfo(DistinguishedFolderName_loc);
                                    ExchangeFolderInfoCollection subfolderinfos = client.ListSubFolders(folderinfo);
                                    // Each folder has its own try, so a folder that fails to list
                                    // or add is skipped and the rest still appear.
                                    foreach (ExchangeFolderInfo folder in subfolderinfos)
                                    {
                                        try
                                        {
                                            // The break leaves only this foreach. The public
                                            // folder pass for this user and the remaining users
                                            // still run.
                                            if (stopit)
                                            {
                                                break;
                                            }
                                            // The counter starts at zero for every folder before
                                            // AddChild receives it by reference.
                                            int childerncount_loc = 0;


                                            // For a folder with DisplayName "Inbox" and TotalCount
                                            // 12 the label is "Inbox  (12 Mails)", with two spaces
                                            // before the parenthesis.
                                            string emailname = folder.DisplayName + "  (" + folder.TotalCount + " Mails)";
                                            // AddChild gets the folder Uri as its fourth argument
                                            // and an empty delimiter. The node it adds is read
                                            // back from currentnode on the next call.
                                            RecursiveNodes(emailname, ref mainfather, ref childerncount_loc, folder.Uri, "");

                                            ExchangeFolderInfoCollection subfolders = client.ListSubFolders(folder);
                                            // Deeper levels are handed to foldinn along with the
                                            // EWS client and the subfolder list already fetched.
                                            // The IMAP folder name and IMAP client arguments are
                                            // left empty.
                                            RecursiveNodes(String.Empty, currentnode, null, client, subfolders);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                catch
                                {

                                }
                                // The second pass looks up a folder by the fixed name "Public".
                                // Both lookups happen before the "Public Folders" node is added,
                                // so if either throws the node is never created.
                                DistinguishedFolderName_loc = ("Public");
                                try
                                {
                                    ExchangeFolderInfo folderinfo = client.GetFolderInfo(DistinguishedFolderName_loc);
                                    ExchangeFolderInfoCollection subfolderinfos = client.ListSubFolders(folderinfo);
                                    // The public folders node hangs from the user node. father1
                                    // holds it, so mainfather still points at the user node.
                                    treeView1.Invoke(new Add(Add1), new Object[] { mainfather, "Public Folders", 6, 6 });
                                    TreeNode father1 = currentnode;
                                    father1.Tag = "Public Folders";
                                    foreach (ExchangeFolderInfo folder in subfolderinfos)
                                    {
                                        try
                                        {
                                            if (stopit)
                                            {
                                                break;
                                            }
                                            int childerncount_loc = 0;


                                            string emailname = folder.DisplayName + "  (" + folder.TotalCount + " Mails)";
                                            RecursiveNodes(emailname, ref father1, ref childerncount_loc, folder.Uri, "");

                                            ExchangeFolderInfoCollection subfolders = client.ListSubFolders(folder);
                                            RecursiveNodes(String.Empty, currentnode, null, client, subfolders);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                catch
                                {

                                }

                            }
                            catch (System.Exception s)
                            {
                                MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                                // The box names the failing address and the error text, and the
                                // loop then continues with the next user.
                                DialogResult asd = MessageBox.Show("An error cccured while loading imap emails from " + ewsusers[i] + Environment.NewLine + "The error is: " + s.Message + Environment.NewLine + "Please click ok to see other imap --ews-- emails", maincaption, messageBoxButtons, MessageBoxIcon.Warning);
                            }


                        }
                        // loadmailfolders runs once, after all users, and before the client is
                        // disposed. Dispose errors are ignored.
                        loadmailfolders();
                        try { client.Dispose(); }
                        catch { }
                    }
                    catch
                    {
                        // Reached when the client cannot be created or the machine node cannot be
                        // added. No tree from this call exists in that case, yet loadmailfolders
                        // still runs.
                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap --EWS-- Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);
                        loadmailfolders();
                    }
                }
                else
                {

                    // Without loginxp, only the mailbox of the supplied credentials is read, and
                    // everything goes under a "<<Select Folder>>" root instead of a machine node.
                    try
                    {
                        IEWSClient client = EWSClient.GetEWSClient(this.ewsserver, this.username, this.password, this.domain);

                        try
                        {
                            // No address is given, unlike the impersonation path, so this reads the
                            // info of the account the client logged in with.
                            ExchangeMailboxInfo client_mailboxinfo = client.GetMailboxInfo();
                            treeView1.Invoke(new Add(Add1), new Object[] { null, "<<Select Folder>>", 0, 0 });
                            // father starts as the root node and is later moved to the public
                            // folders node.
                            TreeNode father = currentnode;
                            father.Tag = ("<<Select Folder>>");


                            try
                            {
                                // The same three item lists are read as in the multi-user path.
                                // Each failure is ignored on its own.
                                calendaritem = client.ListItems(client_mailboxinfo.CalendarUri);
                            }
                            catch
                            {

                            }
                            try
                            {
                                contactsitem = client.ListItems(client_mailboxinfo.ContactsUri);
                            }
                            catch
                            {

                            }
                            try
                            {
                                tasksitem = client.ListItems(client_mailboxinfo.TasksUri);
                            }
                            catch
                            {

                            }
                            string DistinguishedFolderName_loc = client_mailboxinfo.RootUri;
                            try
                            {
                                ExchangeFolderInfo folderinfo = client.GetFolderInfo(DistinguishedFolderName_loc);
                                ExchangeFolderInfoCollection subfolderinfos = client.ListSubFolders(folderinfo);
                                // Each root subfolder becomes a child of the "<<Select Folder>>"
                                // node, and foldinn fills its deeper levels.
                                foreach (ExchangeFolderInfo folder in subfolderinfos)
                                {
                                    try
                                    {
                                        if (stopit)
                                        {
                                            break;
                                        }
                                        int childerncount_loc = 0;


                                        string emailname = folder.DisplayName + "  (" + folder.TotalCount + " Mails)";
                                        // father is passed by reference and is not reassigned
                                        // here, so every root folder lands under the same node.
                                        RecursiveNodes(emailname, ref father, ref childerncount_loc, folder.Uri, "");

                                        ExchangeFolderInfoCollection subfolders = client.ListSubFolders(folder);
                                        RecursiveNodes(String.Empty, currentnode, null, client, subfolders);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {

                            }
                            // The public folder pass mirrors the multi-user one. The difference is
                            // that father itself is reassigned to the new node.
                            DistinguishedFolderName_loc = ("Public");
                            try
                            {
                                ExchangeFolderInfo folderinfo = client.GetFolderInfo(DistinguishedFolderName_loc);
                                ExchangeFolderInfoCollection subfolderinfos = client.ListSubFolders(folderinfo);
                                treeView1.Invoke(new Add(Add1), new Object[] { father, "Public Folders", 6, 6 });
                                // From here on, father points at "Public Folders", so public
                                // subfolders are added under it rather than under the root.
                                father = currentnode;
                                father.Tag = ("Public Folders");
                                foreach (ExchangeFolderInfo folder in subfolderinfos)
                                {
                                    try
                                    {
                                        if (stopit)
                                        {
                                            break;
                                        }
                                        int childerncount_loc = 0;


                                        string emailname = folder.DisplayName + "  (" + folder.TotalCount + " Mails)";
                                        RecursiveNodes(emailname, ref father, ref childerncount_loc, folder.Uri, "");

                                        ExchangeFolderInfoCollection subfolders = client.ListSubFolders(folder);
                                        RecursiveNodes(String.Empty, currentnode, null, client, subfolders);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {

                            }

                            // This call is inside the try, so on success it runs here once. If the
                            // mailbox info cannot be read or the root node cannot be added, the
                            // catch below shows a warning and calls it instead.
                            loadmailfolders();
                        }
                        catch
                        {
                            MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                            DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap --EWS-- Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);

                            loadmailfolders();
                        }
                        // The client is disposed after either outcome of the inner try. Dispose
                        // errors are ignored.
                        try { client.Dispose(); }
                        catch { }
                    }
                    catch
                    {
                        // Reached when client creation fails. Nothing has been added to the tree
                        // by this call at that point.
                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap --EWS-- Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);
                        loadmailfolders();
                    }
                }
            }
            else if (mailtype == 5 || mailtype == 6 || mailtype == 74)
            {

                // Only mailtype 5 with loginxp checked takes the multi-user route. Mailtypes 6 and
                // 74 always read the single logged-in mailbox.
                if (mailtype == 5 && loginxp.Checked)
                {
                    try
                    {
                        // This is the same per-user flow as above. The connection uses
                        // ewsserver2007 and the three-argument GetEWSClient with no domain.
                        IEWSClient client = EWSClient.GetEWSClient(this.ewsserver2007, this.username, this.password);
                        treeView1.Invoke(new Add(Add1), new Object[] { null, Environment.MachineName, 24, 24 });
                        TreeNode machine = currentnode;
                        for (int i = 0; i < ewsusers.Count; i++)
                        {
                            try
                            {
                                treeView1.Invoke(new Add(Add1), new Object[] { machine, ewsusers[i], 25, 25 });
                                TreeNode mainfather = currentnode;
                                mainfather.Tag = ewsusers[i];

                                try
                                {
                                    // As above, a failed impersonation is ignored and this user is
                                    // still listed.
                                    client.ImpersonateUser(ItemChoice.SmtpAddress, ewsusers[i]);
                                }
                                catch (System.Exception)
                                {

                                }
                                ExchangeMailboxInfo client_mailboxinfo = client.GetMailboxInfo(ewsusers[i]);

                                try
                                {
                                    // These fields are again overwritten for each user, keeping
                                    // the last successful listing.
                                    calendaritem = client.ListItems(client_mailboxinfo.CalendarUri);
                                }
                                catch
                                {

                                }
                                try
                                {
                                    contactsitem = client.ListItems(client_mailboxinfo.ContactsUri);
                                }
                                catch
                                {

                                }
                                try
                                {
                                    tasksitem = client.ListItems(client_mailboxinfo.TasksUri);
                                }
                                catch
                                {

                                }
                                string DistinguishedFolderName_loc = client_mailboxinfo.RootUri;
                                try
                                {
                                    ExchangeFolderInfo folderinfo = client.GetFolderInfo(DistinguishedFolderName_loc);
                                    ExchangeFolderInfoCollection subfolderinfos = client.ListSubFolders(folderinfo);
                                    foreach (ExchangeFolderInfo folder in subfolderinfos)
                                    {
                                        try
                                        {
                                            // The break stops only this user's root folder loop.
                                            if (stopit)
                                            {
                                                break;
                                            }
                                            int childerncount_loc = 0;


                                            string emailname = folder.DisplayName + "  (" + folder.TotalCount + " Mails)";
                                            RecursiveNodes(emailname, ref mainfather, ref childerncount_loc, folder.Uri, "");

                                            ExchangeFolderInfoCollection subfolders = client.ListSubFolders(folder);
                                            RecursiveNodes(String.Empty, currentnode, null, client, subfolders);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                catch
                                {

                                }
                                // The "Public" pass again adds its node only after both lookups
                                // succeed.
                                DistinguishedFolderName_loc = ("Public");
                                try
                                {
                                    ExchangeFolderInfo folderinfo = client.GetFolderInfo(DistinguishedFolderName_loc);
                                    ExchangeFolderInfoCollection subfolderinfos = client.ListSubFolders(folderinfo);
                                    treeView1.Invoke(new Add(Add1), new Object[] { mainfather, "Public Folders", 6, 6 });
                                    TreeNode father1 = currentnode;
                                    father1.Tag = "Public Folders";
                                    foreach (ExchangeFolderInfo folder in subfolderinfos)
                                    {
                                        try
                                        {
                                            if (stopit)
                                            {
                                                break;
                                            }
                                            int childerncount_loc = 0;


                                            string emailname = folder.DisplayName + "  (" + folder.TotalCount + " Mails)";
                                            RecursiveNodes(emailname, ref father1, ref childerncount_loc, folder.Uri, "");

                                            ExchangeFolderInfoCollection subfolders = client.ListSubFolders(folder);
                                            RecursiveNodes(String.Empty, currentnode, null, client, subfolders);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                catch
                                {

                                }

                            }
                            catch (System.Exception s)
                            {
                                MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                                // The warning names the failing address, and the loop goes on to
                                // the next user.
                                DialogResult asd = MessageBox.Show("An error cccured while loading imap emails from " + ewsusers[i] + Environment.NewLine + "The error is: " + s.Message + Environment.NewLine + "Please click ok to see other imap --ews-- emails", maincaption, messageBoxButtons, MessageBoxIcon.Warning);
                            }


                        }
                        // loadmailfolders runs after every user has been tried, and then the
                        // client is disposed.
                        loadmailfolders();
                        try { client.Dispose(); }
                        catch { }
                    }
                    catch
                    {
                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap --EWS-- Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);
                        loadmailfolders();
                    }
                }
                else
                {

                    try
                    {
                        // Single-mailbox reading for mailtypes 6 and 74, and for 5 without
                        // loginxp, with no domain argument.
                        IEWSClient client = EWSClient.GetEWSClient(this.ewsserver2007, this.username, this.password);

                        try
                        {
                            ExchangeMailboxInfo client_mailboxinfo = client.GetMailboxInfo();
                            // father starts as null and is always set in one of the two branches
                            // below, before any folder is added.
                            TreeNode father = null;
                            // Mailtype 74 gets the root text "<<Select Folders>>". The others get
                            // "<<Select  Folder>>" with two spaces. Each root's Tag equals its
                            // text.
                            if (mailtype == 74)
                            {
                                treeView1.Invoke(new Add(Add1), new Object[] { null, "<<Select Folders>>", 0, 0 });
                                father = currentnode;
                                father.Tag = ("<<Select Folders>>");
                            }
                            else
                            {
                                treeView1.Invoke(new Add(Add1), new Object[] { null, "<<Select  Folder>>", 0, 0 });
                                father = currentnode;
                                father.Tag = ("<<Select  Folder>>");
                            }


                            try
                            {
                                // The item lists are read with each failure ignored on its own, as
                                // in the other paths.
                                calendaritem = client.ListItems(client_mailboxinfo.CalendarUri);
                            }
                            catch
                            {

                            }
                            try
                            {
                                contactsitem = client.ListItems(client_mailboxinfo.ContactsUri);
                            }
                            catch
                            {

                            }
                            try
                            {
                                tasksitem = client.ListItems(client_mailboxinfo.TasksUri);
                            }
                            catch
                            {

                            }
                            string DistinguishedFolderName_loc = client_mailboxinfo.RootUri;
                            try
                            {
                                ExchangeFolderInfo folderinfo = client.GetFolderInfo(DistinguishedFolderName_loc);
                                ExchangeFolderInfoCollection subfolderinfos = client.ListSubFolders(folderinfo);
                                // Root subfolders go under the chosen root node, with deeper
                                // levels filled by foldinn.
                                foreach (ExchangeFolderInfo folder in subfolderinfos)
                                {
                                    try
                                    {
                                        if (stopit)
                                        {
                                            break;
                                        }
                                        int childerncount_loc = 0;


                                        string emailname = folder.DisplayName + "  (" + folder.TotalCount + " Mails)";
                                        RecursiveNodes(emailname, ref father, ref childerncount_loc, folder.Uri, "");

                                        ExchangeFolderInfoCollection subfolders = client.ListSubFolders(folder);
                                        RecursiveNodes(String.Empty, currentnode, null, client, subfolders);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {

                            }
                            // The public pass again moves father to the new "Public Folders" node,
                            // so its subfolders attach there.
                            DistinguishedFolderName_loc = ("Public");
                            try
                            {
                                ExchangeFolderInfo folderinfo = client.GetFolderInfo(DistinguishedFolderName_loc);
                                ExchangeFolderInfoCollection subfolderinfos = client.ListSubFolders(folderinfo);
                                treeView1.Invoke(new Add(Add1), new Object[] { father, "Public Folders", 6, 6 });
                                father = currentnode;
                                father.Tag = ("Public Folders");
                                foreach (ExchangeFolderInfo folder in subfolderinfos)
                                {
                                    try
                                    {
                                        if (stopit)
                                        {
                                            break;
                                        }
                                        int childerncount_loc = 0;


                                        string emailname = folder.DisplayName + "  (" + folder.TotalCount + " Mails)";
                                        RecursiveNodes(emailname, ref father, ref childerncount_loc, folder.Uri, "");

                                        ExchangeFolderInfoCollection subfolders = client.ListSubFolders(folder);
                                        RecursiveNodes(String.Empty, currentnode, null, client, subfolders);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {

                            }

                            // On success loadmailfolders runs here. Failures outside the per-pass
                            // try blocks reach the catch below, which also calls it.
                            loadmailfolders();
                        }
                        catch
                        {
                            MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                            DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap --EWS-- Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);

                            loadmailfolders();
                        }
                        // The client is disposed whichever way the inner try ended, and Dispose
                        // errors are ignored.
                        try { client.Dispose(); }
                        catch { }
                    }
                    catch
                    {
                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap --EWS-- Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);
                        loadmailfolders();
                    }
                }
            }
            else if (mailtype == 19)
            {

                // Mailtype 19 uses the Chilkat session held in the imap field. Any earlier session
                // is closed first, and a failure here, for example when never connected, is
                // ignored.
                try
                {
                    imap.Disconnect();
                }
                catch { }
                try
                {
                    // Connect and Login report failure by returning false. An exception thrown
                    // inside this outer try reaches its empty catch.
                    bool success = imap.Connect(imapserver);
                    // success1 starts as true so that, when Connect fails, Login is never tried
                    // and the check below fails on success alone.
                    bool success1 = true;
                    if (success == true)
                    {
                        success1 = imap.Login(this.username, this.password);

                    }
                    // On a failed connect or login, an error box is shown and the session is
                    // closed. The method then returns without calling loadmailfolders.
                    if ((success != true) || (success1 != true))
                    {
                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult asd = MessageBox.Show("Cannot Connect to Server, Please Make sure your internet Connection is OK" + Environment.NewLine + "Else, contact admin", maincaption, messageBoxButtons, MessageBoxIcon.Error);

                        try
                        {
                            bool disc = imap.Disconnect();
                        }
                        catch { }
                        return;
                    }

                    try
                    {
                        TreeNode machine = null;
                        // An existing top-level node keyed by the machine name is reused, so a
                        // repeated fill puts another user node under the same machine node.
                        if (!treeView1.Nodes.ContainsKey(Environment.MachineName))
                        {
                            treeView1.Invoke(new Add(Add1), new Object[] { null, Environment.MachineName, 24, 24 });
                            machine = currentnode;
                        }
                        else
                            machine = treeView1.Nodes[Environment.MachineName];


                        // The user node is added under the machine node. machine is then
                        // reassigned to it, so the mailbox nodes below attach to the user, not the
                        // machine.
                        treeView1.Invoke(new Add(Add1), new Object[] { machine, this.UserName, 0, 0 });
                        machine = currentnode;
                        // The node is tagged with UserName, while login used username.
                        machine.Tag = (this.UserName);
                        {
                            // The pattern "*" with an empty reference asks for every mailbox at
                            // every level as one flat list. Nesting is shown only through the
                            // separator in each name.
                            Chilkat.Mailboxes mailbox1 = imap.ListMailboxes("", "*");
                            // SeparatorChar is a string, so each of its characters becomes a split
                            // delimiter.
                            char[] delimiters = imap.SeparatorChar.ToCharArray();
                            int i0 = 0;
                            while (i0 < mailbox1.Count)
                            {
                                try
                                {
                                    // A set stopit ends the loop, and only the mailboxes handled
                                    // so far keep their nodes.
                                    if (stopit)
                                    {
                                        break;
                                    }
                                    // With separator "." a mailbox named "INBOX.Sent" splits into
                                    // "INBOX" and "Sent" and is joined as "INBOX / Sent".
                                    // SelectMailbox below receives the mailbox's own name.
                                    String[] mailbox_name = mailbox1.GetName(i0).Split(delimiters);
                                    String name = mailbox_name[0];
                                    for (int i = 1; i < mailbox_name.Length; i++)
                                        name = name + " / " + mailbox_name[i];

                                    int messages = 0;
                                    try
                                    {
                                        // Selecting the mailbox makes NumMessages report its
                                        // count. A mailbox that cannot be selected gets no node at
                                        // all.
                                        bool success2 = imap.SelectMailbox(mailbox1.GetName(i0));


                                        if (success2 == true)
                                        {
                                            messages = imap.NumMessages;
                                            // For "INBOX / Sent" with 7 messages the label is
                                            // "INBOX / Sent  (7 Mails)".
                                            string emailname = (name + "  (" + messages + " Mails)").ToString();
                                            int childerncount = 0;

                                            // The same label text is passed as both the node text
                                            // and the fourth argument, together with the session's
                                            // separator.
                                            RecursiveNodes(emailname, ref machine, ref childerncount, emailname, imap.SeparatorChar);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                                catch
                                {

                                }


                                // The index advances outside the try, so a mailbox that throws is
                                // skipped instead of being retried forever.
                                i0++; ;
                            }
                        }
                        // With isgetfolders checked, loadmailfolders is skipped after a successful
                        // listing. The catch below still calls it after a failure.
                        if (!isgetfolders.Checked)
                            loadmailfolders();
                    }
                    catch
                    {
                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);

                        loadmailfolders();
                    }
                }
                catch { }
            }
            else
            {
                // The POP3 route needs both mailtypechosen and the exact name "POP3". Everything
                // else in this branch falls through to the Aspose IMAP code further down.
                if (mailtypechosen && mailtypename == ("POP3"))
                {

                    // When intSourceClientType is 1, the POP3 tree is filled by
                    // FillTreeUsingOtherMethodsUsingPOP3 instead, and this method returns.
                    if (intSourceClientType == 1)
                    {
                        FillTreeUsingOtherMethodsUsingPOP3();
                        return;

                    }
                    try
                    {
                        // The client takes the server, port and credentials directly. This path
                        // opens no other setup before GetMailboxInfo below.
                        Pop3Client pop3 = new Pop3Client(mailserver, port, this.username, this.password);
                        // The SSL checkbox sets automatic security and a SOCKS proxy together.
                        // proxyport goes through Convert.ToInt32, so a non-numeric value throws
                        // and the outer catch shows the warning.
                        if (sslcheck.Checked)
                        {
                            pop3.SecurityOptions = SecurityOptions.Auto;
                            Proxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                            pop3.Proxy = proxy;
                        }
                        try
                        {
                            TreeNode machine = null;
                            // The machine root is reused the same way as in the Chilkat path.
                            if (!treeView1.Nodes.ContainsKey(Environment.MachineName))
                            {
                                treeView1.Invoke(new Add(Add1), new Object[] { null, Environment.MachineName, 24, 24 });
                                machine = currentnode;
                            }
                            else
                                machine = treeView1.Nodes[Environment.MachineName];
                            // machine is reassigned to the user node, so the inbox node is added
                            // under the user.
                            treeView1.Invoke(new Add(Add1), new Object[] { machine, this.UserName, 0, 0 });
                            machine = currentnode;
                            machine.Tag = (this.UserName);
                            {
                                try
                                {
                                    int childerncount = 0;
                                    // POP3 exposes only one mailbox, so the tree gets a single
                                    // "Inbox" node with MessageCount. If this call fails, the
                                    // catch leaves the user node empty and the fill still
                                    // continues.
                                    Pop3MailboxInfo info = pop3.GetMailboxInfo();
                                    string namy = "Inbox" + "  (" + info.MessageCount + " Mails)";
                                    string emailname = namy;
                                    // The shown text has any " / " removed, while emailname keeps
                                    // the text from before this step.
                                    namy = namy.Replace(" / ", "");

                                    RecursiveNodes(namy, ref machine, ref childerncount, emailname, "");
                                }
                                catch { }
                                // As in the other paths, isgetfolders decides whether
                                // loadmailfolders runs after success.
                                if (!isgetfolders.Checked)
                                    loadmailfolders();

                            }

                        }
                        catch
                        {
                            MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                            DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);

                            loadmailfolders();
                        }
                        // The client is disposed after either outcome, and Dispose errors are
                        // ignored.
                        try { pop3.Dispose(); }
                        catch { }
                    }
                    catch
                    {
                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);

                        loadmailfolders();
                    }
                    // The return keeps the POP3 route from also running the IMAP code below.
                    return;
                }

                // When intSourceClientType is 1, non-POP3 accounts are filled by
                // FillTreeUsingOtherMethods instead.
                if (intSourceClientType == 1)
                {
                    FillTreeUsingOtherMethods();
                    return;

                }
                try
                {
                    // Aspose IMAP client built from the same mailserver, port and credentials as
                    // the POP3 path.
                    ImapClient imap1 = new ImapClient(mailserver, port, this.username, this.password);
                    // The SSL checkbox again sets security and the SOCKS proxy together, and
                    // proxyport must parse as an integer.
                    if (sslcheck.Checked)
                    {
                        imap1.SecurityOptions = SecurityOptions.Auto;
                        Proxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                        imap1.Proxy = proxy;
                    }



                    // info is shared by both folder loops. It is reset to null for each folder so
                    // that a failed GetFolderInfo does not reuse the previous folder's details.
                    ImapFolderInfo info = null;
                    try
                    {
                        TreeNode machine = null;
                        if (!treeView1.Nodes.ContainsKey(Environment.MachineName))
                        {
                            treeView1.Invoke(new Add(Add1), new Object[] { null, Environment.MachineName, 24, 24 });
                            machine = currentnode;
                        }
                        else
                            machine = treeView1.Nodes[Environment.MachineName];
                        treeView1.Invoke(new Add(Add1), new Object[] { machine, this.UserName, 0, 0 });
                        machine = currentnode;
                        machine.Tag = (this.UserName);
                        {
                            // The first listing starts under "INBOX/" plus UserName plus "/", with
                            // true as the second argument.
                            string strFolder = "INBOX/" + this.UserName + "/";
                            ImapFolderInfoCollection folders = imap1.ListFolders(strFolder, true);
                            foreach (ImapFolderInfo folder in folders)
                            {
                                try
                                {
                                    if (stopit)
                                    {
                                        break;
                                    }
                                    int childerncount = 0;
                                    info = null;
                                    // A failed lookup is ignored and leaves info null, so the
                                    // folder is still added, just with a zero count.
                                    try { info = imap1.GetFolderInfo(folder.Name); }
                                    catch
                                    {
                                    }
                                    string namy = string.Empty;
                                    if (info == null)
                                    {
                                        // Without details, the label uses the listed folder name
                                        // and a zero count, for example "Archive  (0 Mails)".
                                        namy = folder.Name + "  (" + 0 + " Mails)";
                                    }
                                    else
                                    {
                                        namy = info.Name + "  (" + info.TotalMessageCount + " Mails)";
                                    }
                                    string emailname = namy;
                                    // The shown text drops " / " sequences, while emailname keeps
                                    // the original label.
                                    namy = namy.Replace(" / ", "");
                                    // The client's Delimiter is passed so the folder name can be
                                    // handled with the server's hierarchy separator.
                                    RecursiveNodes(namy, ref machine, ref childerncount, emailname, imap1.Delimiter);

                                    // machine is the user node here, and foldinn receives the IMAP
                                    // folder name and client with the EWS arguments null.
                                    RecursiveNodes(folder.Name, machine, imap1, null, null);

                                }
                                catch
                                {

                                }
                            }

                            // The second listing has no prefix and again passes true. A folder
                            // returned by both listings gets a node each time.
                            ImapFolderInfoCollection folder_1 = imap1.ListFolders(true);
                            foreach (ImapFolderInfo folder in folder_1)
                            {
                                try
                                {
                                    // stopit ends this loop independently of the first one.
                                    if (stopit)
                                    {
                                        break;
                                    }
                                    int childerncount = 0;
                                    info = null;
                                    try { info = imap1.GetFolderInfo(folder.Name); }
                                    catch
                                    {
                                    }
                                    string namy = string.Empty;
                                    if (info == null)
                                    {
                                        namy = folder.Name + "  (" + 0 + " Mails)";
                                    }
                                    else
                                    {
                                        // With details, the label uses info.Name and
                                        // TotalMessageCount, for example "Sent  (5 Mails)".
                                        namy = info.Name + "  (" + info.TotalMessageCount + " Mails)";
                                    }
                                    string emailname = namy;
                                    namy = namy.Replace(" / ", "");
                                    RecursiveNodes(namy, ref machine, ref childerncount, emailname, imap1.Delimiter);

                                    // Deeper levels of every listed folder are filled by foldinn
                                    // under the user node.
                                    RecursiveNodes(folder.Name, machine, imap1, null, null);

                                }
                                catch
                                {

                                }
                            }
                        }
                        // loadmailfolders runs after both listings unless isgetfolders is checked.
                        if (!isgetfolders.Checked)
                            loadmailfolders();

                    }
                    catch
                    {
                        // Reached when the root or user node cannot be added, or a listing call
                        // throws. The tree may then be partly built before loadmailfolders runs.
                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);

                        loadmailfolders();
                    }
                    // The client is disposed after either outcome, and Dispose errors are ignored.
                    try { imap1.Dispose(); }
                    catch { }
                }
                catch
                {
                    // Reached when the client or proxy cannot be set up, for example when
                    // proxyport does not parse, and before any node is added.
                    MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                    DialogResult asaasd = MessageBox.Show("An error cccured while Loading Imap Emails" + Environment.NewLine + "Please Make Sure of your Internet Connection or try again later", maincaption, messageBoxButtons, MessageBoxIcon.Warning);

                    loadmailfolders();
                }
            }
        }
    }
}
