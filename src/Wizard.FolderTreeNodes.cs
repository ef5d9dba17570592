/*
 * Builds the wizard's folder tree from a live mail account. The two fill methods log in over POP3
 * or IMAP, add a computer node and an account node, then pass each folder path, with its message
 * count appended as ". N", to the string-splitting RecursiveNodes. That overload walks or creates
 * one tree node per path segment and picks its icon. The other RecursiveNodes overload feeds the
 * same splitter from Aspose.Email Exchange or IMAP folder listings and descends into subfolders
 * itself. All tree changes go through tvFolder.Invoke to Add1 or RenameTreeNode1, and Add1 hands
 * back the node it created in the shared field root1, which callers read right after Invoke
 * returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Mapi;
using System.Linq;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Mime;
using Aspose.Email;
using NReco.PdfGenerator;
using iTextSharp.text;
using iTextSharp.text.pdf;
using MailBee.ImapMail;
using MailBee.Pop3Mail;
using Document = iTextSharp.text.Document;
using Font = iTextSharp.text.Font;
using Image = System.Drawing.Image;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        #region AddNodeInTree
        /// <summary>
        /// Replaces a node's label and tag in one step. It is called through tvFolder.Invoke so the
        /// change happens on the thread that owns the tree, and any exception is dropped.
        /// </summary>
        public void RenameTreeNode1(TreeNode treeNodes, string strNodeText, string strFullPath)
        {
            try
            {
                treeNodes.Text = strNodeText;
                treeNodes.Tag = strFullPath;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds a node keyed and labelled by strSource and stores it in root1 for the caller. The
        /// key is what lets the fill methods find the computer node again with ContainsKey. On an
        /// empty tree the node becomes the first top-level node and is selected; otherwise it goes
        /// under treeNodes and the tree is re-expanded.
        /// </summary>
        public void Add1(TreeNode treeNodes, String strSource, int iImage, int yImage)
        {
            Details.Text = strSource + " Folder found...";

            if (tvFolder.Nodes.Count == 0)
            {
                root1 = tvFolder.Nodes.Add(strSource, strSource, iImage, yImage);
                tvFolder.SelectedNode = tvFolder.Nodes[0];
                tvFolder.Focus();
            }
            else
            {
                root1 = treeNodes.Nodes.Add(strSource, strSource, iImage, yImage);

                // For these mailbox types the radio buttons work the other way round: rbtnInbox
                // keeps only the first top-level node expanded, while other types do so on
                // rbtnAllfolders. In every other case the whole tree is expanded.
                if (iMailBoxType == 5 || iMailBoxType == 41 || iMailBoxType == 75 || iMailBoxType == 90)
                {
                    if (rbtnInbox.Checked)
                        tvFolder.Nodes[0].Expand();
                    else
                        tvFolder.ExpandAll();
                }
                else
                {
                    if (rbtnAllfolders.Checked)
                        tvFolder.Nodes[0].Expand();
                    else
                        tvFolder.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Places one folder path in the tree, one segment per level. It takes the text before the
        /// first delimiter, finds or creates the matching child of treeNode, then recurses on the
        /// rest with that child as parent, so the while loop makes a single pass per call. Example:
        /// "INBOX/Work. 12" with "/" gives node "INBOX" here, then a call on "Work. 12" that finds
        /// or adds the leaf and, being the last segment, tags it with strFolderPath. flag counts
        /// depth and is 0 only at the top call.
        /// </summary>
        private void RecursiveNodes(string strFullFolderName, ref TreeNode treeNode, ref int flag, string strFolderPath,string sdelimiter)
        {
            try
            {
                string strNodeString = String.Empty;
                bool bflag = true;

                while (bflag)
                {

                    int iPosition = -1;

                    // A non-empty delimiter from the server wins. With null or empty, the
                    // separator depends on the mailbox type: backslash for type 40, slash
                    // otherwise.
                    if (sdelimiter != null)
                    {
                        if (sdelimiter.Length > 0)
                        {
                            iPosition = strFullFolderName.IndexOf(sdelimiter, 0);
                            goto L1;
                        }
                    }

                    if (iMailBoxType == 40)
                        iPosition = strFullFolderName.IndexOf(('\\'), 0); // Lotus                   
                    else
                        iPosition = strFullFolderName.IndexOf(('/'), 0); // Imap

                    L1:

                    if (iPosition != -1)
                    {
                        bflag = true;
                        strNodeString = strFullFolderName.Substring(0, iPosition);
                    }
                    else
                    {
                        bflag = false;
                        strNodeString = strFullFolderName;
                    }

                    // An empty segment, as from a leading delimiter or an empty name, ends the
                    // whole walk without adding a node.
                    if (strNodeString == String.Empty)
                    {
                        return;
                    }

                    #region Node Index

                    string strImage = strNodeString;
                    // Icon index 6 is the default for names that match no rule below.
                    int iImageIndex = 6;

                    // Matching is on lower-cased substrings, and the order of the checks decides
                    // ties. A name containing "sent" never gets the inbox or outbox icon: "Inbox
                    // Sent" skips both and falls to index 4. Inbox-like and outbox names jump to
                    // L2 so the later checks cannot override them.
                    if (strImage.ToLower().Trim().Contains("inbox") ||
                        strImage.ToLower().Trim().Contains("in-box") || 
                        strImage.ToLower().Trim().Contains("boîte de réception") ||
                        strImage.ToLower().Trim().Contains("posteingang"))
                        if (!strImage.ToLower().Trim().Contains("sent"))
                        {
                            iImageIndex = 3;
                            goto L2;
                        }

                    if (strImage.ToLower().Trim().Contains("outbox"))
                        if (!strImage.ToLower().Trim().Contains("sent"))
                        {
                            iImageIndex = 2;
                            goto L2;
                        }

                    if (strImage.ToLower().Trim().Contains("sent") || strImage.ToLower().Trim().Contains("sent"))
                        iImageIndex = 4;
                    else if (strImage.ToLower().Trim().Contains("junk"))
                        iImageIndex = 5;
                    else if (strImage.ToLower().Trim().Contains("draft"))
                        iImageIndex = 8;
                    else if (strImage.ToLower().Trim().Contains("trash")|| strImage.ToLower().Trim().Contains("deleted"))
                        iImageIndex = 17;
                    else if (strImage.ToLower().Trim().Contains("gelöschte"))
                        iImageIndex = 13;
                    else if (strImage.ToLower().Trim().Contains("[gmail]"))
                        iImageIndex = 18;
                    #endregion

                    L2:

                    TreeNode treenodeFound = null;

                    // A top-level segment containing "[account]/all" is attached to the node
                    // passed in rather than getting a child of its own.
                    string strTemp = "[" + strAccount + "]" + "/all";

                    #region Level 0

                    if (flag == 0)
                        if (strImage.ToLower().Trim().Contains(strTemp.ToLower()))
                        {
                            treenodeFound = treeNode;
                            goto L_TreeNodeFound;
                        }
                    #endregion

                    bool bFlag = false;
                    int i = -1;

                    // Looks for an existing child with the same name, ignoring the ". N" count
                    // suffix and case, so a folder listed again with a new count is matched rather
                    // than duplicated.
                    for (i = 0; i < treeNode.Nodes.Count; i++)
                    {
                        string tree = treeNode.Nodes[i].Text;
                        try
                        {
                            // With no ". " in the text, LastIndexOf gives -1, Substring throws,
                            // and the catch keeps the text whole.
                            tree = tree.Substring(0,tree.LastIndexOf(". "));
                        }
                        catch
                        {
                            
                        }

                        string str = strNodeString;
                        try
                        {
                            str = str.Substring(0,str.LastIndexOf(". "));
                        }
                        catch
                        {
                            
                        }
                        if (tree.ToLower() == str.ToLower())
                        {
                            // Compares the stripped child text with the full segment. For a leaf,
                            // existing "Work. 10" stripped to "Work" differs from "Work. 12", so
                            // the node is renamed to the new count and retagged. An intermediate
                            // segment such as "INBOX" has no count, matches exactly and is left as
                            // is.
                            if (String.Compare(tree, strNodeString, true) != 0)
                            {
                                try
                                {
                                    tvFolder.Invoke(new RenameTreeNode(RenameTreeNode1),new object[] {treeNode.Nodes[i],strNodeString,strFolderPath});
                                }
                                catch (Exception)
                                {
                                }
                            }
                            bFlag = true;
                            break;
                        }
                    }

                    if (!bFlag)
                    {
                        // Invoke is synchronous, so root1 already holds the node Add1 just created
                        // when the next line reads it.
                        tvFolder.Invoke(new Add(Add1),new object[] {treeNode,strNodeString,iImageIndex,iImageIndex});
                            
                        treenodeFound = root1;

                        // Only the last segment gets the folder path as its tag; intermediate
                        // nodes created here keep no tag.
                        if (!bflag)
                            treenodeFound.Tag = strFolderPath;
                    }
                    else
                    {
                        treenodeFound = treeNode.Nodes[i];
                    }

                L_TreeNodeFound:

                    if (bflag)
                    {
                        // Drops the segment and its delimiter (iPosition + 1 characters). If
                        // nothing is left, as with a name ending in the delimiter, the loop ends.
                        strFullFolderName = strFullFolderName.Remove(0, iPosition + 1);

                        if (strFullFolderName.Length > 0)
                        {
                            flag ++;
                            RecursiveNodes(strFullFolderName, ref treenodeFound, ref flag, strFolderPath,sdelimiter);
                            return;
                        }
                        else
                            bflag = false; //Shows that there are no further inner nodes to look for.
                    }
                }
            }
            catch
            {
            }
        }

         /// <summary>
         /// Feeds whole folder names to the splitting overload and then descends into subfolders.
         /// Exchange-type mailboxes walk the given collection, labelling each folder "DisplayName.
         /// TotalCount" and tagging it with its Uri. Other types list IMAP folders under
         /// strRootFolderName. Setting boolCancel stops the current loop at the next folder, and a
         /// failure on one folder only skips that folder.
         /// </summary>
         private void RecursiveNodes(string strRootFolderName, TreeNode root, ImapClient Connection, IEWSClient ewsClient, ExchangeFolderInfoCollection exchfolders)
        {
            try
            {
                if (iMailBoxType == 5 || iMailBoxType == 6 || iMailBoxType == 41 || iMailBoxType == 74 || iMailBoxType == 75 || iMailBoxType == 90)
                {

                    foreach (ExchangeFolderInfo exchFolder in exchfolders)
                    {

                        try
                        {
                            if (boolCancel)
                            {
                                break;
                            }

                            int level = 0;
                            string folderName = exchFolder.DisplayName + ". " + exchFolder.TotalCount;

                            // The empty delimiter makes the splitter fall back to the per-type
                            // separator, and level starts at 0 so the top-level rule applies.
                            RecursiveNodes(folderName, ref root, ref level, exchFolder.Uri,"");

                            ExchangeFolderInfoCollection exchfolderscoll = ewsClient.ListSubFolders(exchFolder);

                            // Subfolders are placed under root1, the node Add1 most recently
                            // created, and their own subfolders are listed in turn.
                            RecursiveNodes(string.Empty, root1, Connection, ewsClient, exchfolderscoll);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    ImapFolderInfo folder = null;

                    ImapFolderInfoCollection folders = Connection.ListFolders(strRootFolderName, true);

                    foreach (ImapFolderInfo currentFolder in folders)
                    {
                        try
                        {
                            if (boolCancel)
                            {
                                break;
                            }

                            int level1 = 0;
                            folder = null;

                            try
                            {
                                // Asks the server for the folder's message count; when no folder
                                // info is available, the name gets a count of 0 below.
                                folder = Connection.GetFolderInfo(currentFolder.Name);
                            }
                            catch
                            {
                            }

                            string strFolderName = String.Empty;

                            if (folder == null)
                                strFolderName = currentFolder.Name + ". " + 0;
                            else
                                strFolderName = folder.Name + ". " + folder.TotalMessageCount;

                            string strtemp = strFolderName;

                            // The "[account]/" prefix is cut from the text used for nodes, while
                            // the unstripped text is kept as the tag.
                            strFolderName = strFolderName.Replace("[" + strAccount + "]" + "/", "");

                            RecursiveNodes(strFolderName, ref root, ref level1, strtemp, Connection.Delimiter);

                            // Lists the folders below this one, starting again from the same root
                            // node; the null collection is not used on this branch.
                            RecursiveNodes(currentFolder.Name, root, Connection, ewsClient, null);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        //----

        public void FillTreeUsingOtherMethodsUsingPOP3() // Considering Pop3 has only Inbox.
        {
            // Logs in over POP3 and, since only the inbox is reached, adds a single "INBOX. N"
            // node under the account node. The proxy port must be numeric: otherwise
            // Convert.ToInt32 throws and the outer catch ends the method with nothing added. A
            // failed connect or login simply leaves the tree unchanged.
            if (MailboxType == 1)
            {
                try
                {
                    Pop3 Downloader = new Pop3();

                    if (chkboxProxy.Checked)
                    {
                        Downloader.Proxy.Name = ProxyName;
                        Downloader.Proxy.Port = Convert.ToInt32(ProxyPort);
                        Downloader.Proxy.Protocol = MailBee.Proxy.ProxyProtocol.Socks5;
                        // UserName & Password if any not set.
                    }

                    if (Downloader.Connect(strServerAddress, iServerPort))
                    {
                        if (Downloader.Login(strUserName, strPassword))
                        {
                            try
                            {
                                TreeNode root = null;

                                // The computer node is created once, with image 24, and reused by
                                // later accounts through its key.
                                if (tvFolder.Nodes.ContainsKey(Environment.MachineName) == false)
                                {
                                    tvFolder.Invoke(new Add(Add1),new object[] {null, Environment.MachineName, 24, 24});
                                    root = root1;
                                }
                                else
                                    root = tvFolder.Nodes[Environment.MachineName];

                                // Adds the account node under the computer node and tags it with
                                // the account name; root then points at it for the folder walk.
                                tvFolder.Invoke(new Add(Add1),new object[] {root, strAccount, 0, 0});
                                root = root1;
                                root.Tag = strAccount;

                                root = root1;
                                root.Tag = strAccount;

                                try
                                {
                                    int folderLevel = 0;

                                    int totalcount = 0;

                                    try
                                    {
                                        // If the count cannot be read, the inbox is shown with 0.
                                        totalcount = Downloader.InboxMessageCount;
                                    }
                                    catch { }

                                    string folderName = "INBOX" + ". " + totalcount;
                                    string strtemp = folderName;
                                    folderName = folderName.Replace("[" + strAccount + "]" + "/", "");

                                    RecursiveNodes(folderName, ref root, ref folderLevel, strtemp, "");
                                }
                                catch
                                {
                                }

                                bool bDisconnected = Downloader.Disconnect();

                                // ExpandTreeView runs unless the all-folders option is selected.
                                if (!rbtnAllfolders.Checked)
                                    ExpandTreeView();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        //----

        public void FillTreeUsingOtherMethods()
        {
            // Logs in over IMAP with MailBee, builds the same computer and account nodes as the
            // POP3 path, then downloads the folder list and adds each folder with its message
            // count.
            if (MailboxType == 1)
            {
                try
                {
                    Imap Downloader = new Imap();

                    if (chkboxProxy.Checked)
                    {
                        Downloader.Proxy.Name = ProxyName;
                        Downloader.Proxy.Port = Convert.ToInt32(ProxyPort);
                        Downloader.Proxy.Protocol = MailBee.Proxy.ProxyProtocol.Socks5;
                        // UserName & Password if any not set.
                    }

                    if (Downloader.Connect(strServerAddress, iServerPort) == true)
                    {
                        if (Downloader.Login(strUserName, strPassword))
                        {
                            try
                            {
                                TreeNode root = null;

                                if (!tvFolder.Nodes.ContainsKey(Environment.MachineName))
                                {
                                    tvFolder.Invoke(new Add(Add1),new object[] { null, Environment.MachineName, 24, 24 });
                                    root = root1;
                                }
                                else
                                    root = tvFolder.Nodes[Environment.MachineName];

                                tvFolder.Invoke(new Add(Add1), new object[] { root, strAccount, 0, 0 });
                                root = root1;
                                root.Tag = strAccount;

                                root = root1;
                                root.Tag = strAccount;

                                // Each folder arrives with its full path and its own delimiter,
                                // which the splitter uses to build the nesting.
                                FolderCollection Folders = Downloader.DownloadFolders();
                                
                                //for each of the folders
                                foreach (Folder folder in Folders)
                                {
                                    try
                                    {
                                        if (boolCancel)
                                        {
                                            break;
                                        }

                                        int folderLevel = 0;

                                        int messagecount = 0;

                                        try
                                        {
                                            // Selecting a folder is needed to read its
                                            // MessageCount; if selection fails or throws, the
                                            // count stays 0.
                                            if (Downloader.SelectFolder(folder.Name))
                                                messagecount = Downloader.MessageCount;
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        string folderName = folder.Name + ". " + messagecount;

                                        string strtemp = folderName;

                                        // Same prefix stripping as the Aspose IMAP path; strtemp
                                        // keeps the full name for the tag.
                                        folderName = folderName.Replace("[" + strAccount + "]" + "/", "");

                                        RecursiveNodes(folderName, ref root, ref folderLevel, strtemp,folder.Delimiter);
                                    }
                                    catch
                                    {
                                    }
                                }
                                try
                                {
                                    // Disconnect errors are ignored so the tree still gets
                                    // expanded.
                                    Downloader.Disconnect();
                                }
                                catch
                                {
                                }
                                if (!rbtnAllfolders.Checked)
                                    ExpandTreeView();

                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
