/*
 * Checks a mailbox sign-in and saves the settings that work, choosing the protocol and the list of
 * hosts to try from pass_index. Exchange and Office 365 indexes go through EWS; most indexes probe
 * IMAP hosts in a fixed order; 19 and 90 use the Chilkat IMAP component; one guessed provider uses
 * POP3; everything else tries the address typed in imapaddr. Every attempt calls
 * before_proccessing(0) first, then 1 on success or -1 on failure, and calls add_settings after
 * the address and username that worked have been written back to the shared fields. One branch
 * calls the method again with pass_index changed, so the Exchange and IMAP paths can hand off to
 * each other.
 */
#define TRACE
using System;
using System.Security;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using BrightIdeasSoftware;
using Microsoft.Win32;
using Chilkat;

using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Pop3;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Exchange.WebService.Meeting;
using Aspose.Email.Clients.Office365;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Runs one connection test for the current pass_index and does not return a value; the
        /// result reaches other code only through the fields it sets, the before_proccessing calls
        /// and the message boxes. Branches are tested top to bottom, so an index listed in an
        /// earlier branch never reaches a later one.
        /// </summary>
        private void CheckSignIn()
        {
            // Set to 1 for every call; each IMAP and POP3 branch below sets it back to 0, so it
            // stays 1 only for the EWS branches.
            sslCheckedOnce = 1;
            // Exchange on-premises path: it builds the Autodiscover URL from the server typed in
            // imapaddr.
            if (pass_index == 41 || pass_index == 75 || pass_index == 90)
            {
                IEWSClient ewsclient = null;
                try
                {
                    SetControlPropertyValueSearchStatus(0);
                    string uri = "https://" + imapaddr.Text + "/Autodiscover/Autodiscover.xml";
                    int splitindex = emailusername.IndexOf("\\");
                    string username = string.Empty;
                    string domain = string.Empty;
                    if (splitindex != -1)
                    {
                        domain = emailusername.Substring(0, splitindex);
                        username = emailusername.Substring(splitindex + 1);
                    }
                    else
                        username = emailusername;
                    // Builds the client from the Autodiscover URL and the separated credentials; a
                    // bad server or bad credentials can throw here or on the first call, and both
                    // land in the catch below.
                    ewsclient = EWSClient.GetEWSClient(uri, username, emailpass, domain);
                    // The mailbox list is optional: any error is swallowed so that a missing
                    // permission to list mailboxes does not fail the sign-in check.
                    if (chkEnableMailboxSearch.Checked)
                    {
                        try
                        {
                            MailBoxes = ewsclient.GetMailboxes();
                        }
                        catch
                        {
                        }
                    }
                    // Reading the inbox folder info is the real sign-in probe; its result is not
                    // used, and only a thrown exception matters.
                    ExchangeFolderInfo eFldrInfo = ewsclient.GetFolderInfo(ewsclient.GetMailboxInfo().InboxUri);
                    ewsclient.Dispose();
                    // Written back only after the probe succeeds, so the shared fields keep their
                    // old values when the connection fails; the saved username no longer carries
                    // the domain part, which is kept separately in domainvar.
                    emailusername = username;
                    domainvar = domain;
                    exchangeaddrFull = uri;
                    add_settings();
                    SetControlPropertyValueSearchStatus(1);
                }
                catch (System.Exception a)
                {
                    // Shows the raw exception text first, then marks the attempt as failed and
                    // shows a general hint about the address format.
                    DialogResult aDialogResult = MessageBox.Show(a.Message);
                    SetControlPropertyValueSearchStatus(-1);

                    MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                    DialogResult result = MessageBox.Show("Basic auth alizes based on mailbox domain, please change exchange address format to SMTP from Mailbox settings, else if issue still persist please have look on logs", caption, buttonaa, MessageBoxIcon.Exclamation);
                    // add_settings runs on the failure path too, so whatever is currently in the
                    // fields is still saved.
                    add_settings();
                }
            }
            else if (pass_index == 5 || pass_index == 6 || pass_index == 74)
            {
                // Office 365 path: it walks a fixed list of EWS endpoints and uses the first one
                // whose client can be created.
                IEWSClient ewsclient = null;
                try
                {
                    // When the Exchange 2010 guess made by autodiscovery is active, the progress
                    // call gets -2 instead of 0. The same three-part condition decides in the
                    // catch below whether a failure is reported or handed to the IMAP path.
                    if ((guessfromexchange == true) && (exchangeprod_index == "Exchange 2010") && (autguessused == 1))
                    {
                        SetControlPropertyValueSearchStatus(-2);
                    }
                    else
                        SetControlPropertyValueSearchStatus(0);
                    string username = emailusername;
                    List<string> hostlist = new List<string>();
                    hostlist.Add("https://outlook.office365.com/ews/exchange.asmx");
                    hostlist.Add("https://outlook.office365.com/ews/exchange.asmx");
                    hostlist.Add("https://partner.outlook.cn/EWS/Exchange.asmx");
                    hostlist.Add("https://outlook.office365.de/EWS/Exchange.asmx");
                    hostlist.Add("https://outlook-sdf.office365.com/EWS/Exchange.asmx");
                    hostlist.Add("https://outlook.us.lit.office365.com/EWS/Exchange.asmx");

                    // Tries the endpoints in list order and stops at the first one where
                    // GetEWSClient does not throw; o365host records that endpoint. If every
                    // endpoint throws, ewsclient stays null, the call on the inbox below throws,
                    // and the catch handles it.
                    for (int i = 0; i < hostlist.Count; i++)
                    {
                        try
                        {
                            ewsclient = EWSClient.GetEWSClient(hostlist[i], emailusername, emailpass);
                            o365host = hostlist[i];
                            break;
                        }
                        catch
                        {
                        }
                    }

                    // Mailboxes are listed only for index 5; indexes 6 and 74 skip straight to the
                    // inbox probe.
                    if (pass_index == 5)
                        if (chkEnableMailboxSearch.Checked)
                        {
                            try
                            {
                                MailBoxes = ewsclient.GetMailboxes();
                            }
                            catch
                            {
                            }
                        }
                    // The inbox folder lookup is the sign-in probe, as in the Exchange branch;
                    // only an exception counts.
                    ExchangeFolderInfo eFldrInfo = ewsclient.GetFolderInfo(ewsclient.GetMailboxInfo().InboxUri);
                    ewsclient.Dispose();
                    emailusername = username;
                    add_settings();
                    SetControlPropertyValueSearchStatus(1);
                }
                catch
                {
                    // Under the Exchange 2010 guess no message is shown: pass_index is switched to
                    // 7 so the caller, the IMAP fallback below, can see that this EWS attempt
                    // failed and report it itself.
                    if ((guessfromexchange == true) && (exchangeprod_index == "Exchange 2010") && (autguessused == 1))
                    {
                        pass_index = 7;
                    }
                    else
                    {
                        // Without the guess, the failure is reported at once and the current
                        // settings are still saved.
                        SetControlPropertyValueSearchStatus(-1);
                        MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                        MessageBox.Show("Basic auth alizes based on mailbox domain, please change exchange address format to SMTP from Mailbox settings, else if issue still persist please have look on logs", caption, buttonaa, MessageBoxIcon.Exclamation);
                        add_settings();
                    }
                }
            }

            else if (pass_index == 7)
            {
                // The blockiteration guard can stop this IMAP attempt before any connection is
                // made.
                if (blockiteration())
                    return;
                sslCheckedOnce = 0;
                ImapClient imapClient = null;
                try
                {
                    SetControlPropertyValueSearchStatus(0);
                    // First of three host guesses built from emailaddr: "imap.", then "imap2.",
                    // then "mail." prefixes, each with a 10 second timeout. Any exception,
                    // including a non-numeric proxyport failing in Convert.ToInt32, moves on to
                    // the next host.
                    imapClient = new ImapClient("imap." + emailaddr, imapport, emailusername, emailpass);
                    imapClient.Timeout = 10000;
                    // When the proxy box is checked, every attempt goes through a SOCKS proxy
                    // built from proxyhost and proxyport.
                    if (chkuseproxy.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                        imapClient.Proxy = proxy;
                    }
                    ImapFolderInfo imapFolder = imapClient.GetFolderInfo("INBOX");
                    imapClient.Dispose();
                    // The host is saved only after its inbox was reached, so imapserveraddr always
                    // names a host that answered.
                    imapserveraddr = "imap." + emailaddr;
                    add_settings();
                    SetControlPropertyValueSearchStatus(1);
                }
                catch
                {
                    try
                    {
                        SetControlPropertyValueSearchStatus(0);
                        imapClient.Dispose();

                        // Second guess, reached only when the "imap." host failed for any reason.
                        imapClient = new ImapClient("imap2." + emailaddr, imapport, emailusername, emailpass);
                        imapClient.Timeout = 10000;
                        if (chkuseproxy.Checked)
                        {
                            SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                            imapClient.Proxy = proxy;
                        }
                        ImapFolderInfo imapFolder = imapClient.GetFolderInfo("INBOX");
                        imapClient.Dispose();
                        imapserveraddr = "imap2." + emailaddr;
                        add_settings();
                        SetControlPropertyValueSearchStatus(1);
                    }
                    catch
                    {
                        try
                        {
                            SetControlPropertyValueSearchStatus(0);
                            imapClient.Dispose();
                            // Third and last guess for this index.
                            imapClient = new ImapClient("mail." + emailaddr, imapport, emailusername, emailpass);
                            imapClient.Timeout = 10000;
                            if (chkuseproxy.Checked)
                            {
                                SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                                imapClient.Proxy = proxy;
                            }
                            imapClient.GetFolderInfo("INBOX");
                            imapClient.Dispose();
                            imapserveraddr = "mail." + emailaddr;
                            add_settings();
                            SetControlPropertyValueSearchStatus(1);
                        }
                        catch
                        {
                            imapClient.Dispose();
                            // When all three IMAP hosts fail under the Exchange 2010 guess,
                            // control goes back to the Office 365 EWS path by setting pass_index
                            // to 5 and calling this method again. That call either succeeds and
                            // leaves pass_index at 5, or fails and sets it back to 7 without a
                            // message, so 7 here means both routes failed.
                            if ((guessfromexchange == true) && (exchangeprod_index == "Exchange 2010") && (pass_index == 7) && (autguessused == 1))
                            {
                                SetControlPropertyValueSearchStatus(-2);
                                pass_index = 5;
                                CheckSignIn();
                                if (pass_index == 7)
                                {
                                    SetControlPropertyValueSearchStatus(-1);
                                }
                                // Returns so that the generic failure message below is not shown
                                // as well.
                                return;

                            }
                            // Reached when the guess does not apply: it reports the failure and
                            // still saves the settings.
                            SetControlPropertyValueSearchStatus(-1);
                            MessageBoxButtons buttonab = MessageBoxButtons.OK;
                            DialogResult dialogResultb = MessageBox.Show("All reasonable connection attempts failed. Please check your email info and try again.", caption, buttonab, MessageBoxIcon.Exclamation);
                            add_settings();
                            return;
                        }
                    }
                }
            }
            else if (pass_index == 8)
            {
                // Same three-step host probe as index 7, with the prefixes "imap01.", "mail01."
                // and "imap0." and no EWS fallback.
                if (blockiteration())
                    return;
                sslCheckedOnce = 0;
                ImapClient imapClient = null;
                try
                {
                    SetControlPropertyValueSearchStatus(0);
                    // 10 second timeout and an optional SOCKS proxy, as in the other IMAP probes.
                    imapClient = new ImapClient("imap01." + emailaddr, imapport, emailusername, emailpass);
                    imapClient.Timeout = 10000;
                    if (chkuseproxy.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                        imapClient.Proxy = proxy;
                    }
                    ImapFolderInfo imapFolder = imapClient.GetFolderInfo("INBOX");
                    imapClient.Dispose();
                    imapserveraddr = "imap01." + emailaddr;
                    add_settings();
                    SetControlPropertyValueSearchStatus(1);

                }
                catch
                {
                    try
                    {
                        SetControlPropertyValueSearchStatus(0);
                        // The client from the failed attempt is disposed before a new one is made
                        // for the next host.
                        imapClient.Dispose();
                        imapClient = new ImapClient("mail01." + emailaddr, imapport, emailusername, emailpass);
                        imapClient.Timeout = 10000;
                        if (chkuseproxy.Checked)
                        {
                            SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                            imapClient.Proxy = proxy;
                        }
                        ImapFolderInfo imapFolder = imapClient.GetFolderInfo("INBOX");
                        imapClient.Dispose();
                        imapserveraddr = "mail01." + emailaddr;
                        add_settings();
                        SetControlPropertyValueSearchStatus(1);
                    }
                    catch
                    {
                        try
                        {
                            SetControlPropertyValueSearchStatus(0);
                            imapClient.Dispose();
                            imapClient = new ImapClient("imap0." + emailaddr, imapport, emailusername, emailpass);
                            imapClient.Timeout = 10000;
                            if (chkuseproxy.Checked)
                            {
                                SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                                imapClient.Proxy = proxy;
                            }
                            ImapFolderInfo imapFolder = imapClient.GetFolderInfo("INBOX");
                            imapClient.Dispose();
                            imapserveraddr = "imap0." + emailaddr;
                            add_settings();
                            SetControlPropertyValueSearchStatus(1);
                        }
                        catch
                        {
                            // All three hosts failed: it marks the failure, tells the user and
                            // saves the current settings.
                            SetControlPropertyValueSearchStatus(-1);
                            MessageBoxButtons buttona = MessageBoxButtons.OK;
                            DialogResult dialogResult = MessageBox.Show("All reasonable connection attempts failed. Please check your email info and try again.", caption, buttona, MessageBoxIcon.Exclamation);
                            add_settings();
                            return;
                        }
                    }
                }
            }
            else if (pass_index == 19 || pass_index == 90)
            {

                // Closes any Chilkat session left from an earlier run; errors are ignored, because
                // there may be no open session to close.
                try
                {
                    bool success = imap.Disconnect();
                }
                catch
                {
                }
                try
                {
                    // A fresh Imap object is created for every run, and it has to be unlocked
                    // before use; if the unlock returns false, a license message is shown and the
                    // method returns without calling before_proccessing.
                    imap = new Imap();
                    if (imap.UnlockComponent("CHILKAT-UNLOCK-CODE") != true)
                    {
                        MessageBoxButtons sb = MessageBoxButtons.OK;
                        DialogResult dr = MessageBox.Show("Chilkat License Invalid", caption, sb, MessageBoxIcon.Stop);
                        return;
                    }
                    try
                    {
                        // Index 19 connects once to the server typed in imapaddr on the configured
                        // port; index 90 never reaches here because an earlier branch takes it.
                        if (pass_index == 19)
                        {
                            {
                                SetControlPropertyValueSearchStatus(0);
                                string originalusername = emailusername;
                                imap.Ssl = true;
                                imap.Port = imapport;
                                // imaphost becomes the part of the username after the first '@',
                                // and a fixed domain is used when there is no '@'. In this branch
                                // imaphost is only recorded; the connection uses imapaddr.Text.
                                int index = originalusername.IndexOf('@');
                                if (index != -1)
                                    imaphost = originalusername.Substring(index + 1);
                                else
                                    imaphost = "gmail.com";
                                bool success = imap.Connect(imapaddr.Text);
                                // loginresult starts true so that a failed Connect alone is enough
                                // for the failure check below.
                                bool loginresult = true;
                                if (success)
                                {
                                    loginresult = imap.Login(emailusername, emailpass);
                                    if (loginresult)
                                    {
                                        // Listing every mailbox checks that the session is usable
                                        // after login; the list itself is not kept.
                                        Chilkat.Mailboxes mailboxes = imap.ListMailboxes("", "*");
                                        bool success2 = imap.Disconnect();
                                        emailusername = originalusername;
                                        imapaddrFull = imapaddr.Text;
                                        add_settings();
                                        SetControlPropertyValueSearchStatus(1);
                                    }
                                }
                                // Reports a failure when either the connect or the login returned
                                // false; Chilkat signals these through return values rather than
                                // exceptions.
                                if ((success != true) || (loginresult != true))
                                {
                                    MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                                    DialogResult resultaa = MessageBox.Show("Connection not established due to Invalid Username or Password or Ports are not open. Please check your email info and try again.", caption, buttonaa, MessageBoxIcon.Exclamation);
                                    try
                                    {
                                        bool success2 = imap.Disconnect();
                                    }
                                    catch
                                    {
                                    }
                                    add_settings();
                                    SetControlPropertyValueSearchStatus(-1);
                                }
                            }
                        }
                        else
                        {
                            // Up to two rounds: round 0 uses the configured imapport and round 1
                            // forces port 143, with SSL left on in both. A successful login in
                            // either round ends the loop with break.
                            for (int position = 0; position < 2; position++)
                            {
                                {
                                    SetControlPropertyValueSearchStatus(0);
                                    string originalusername = emailusername;
                                    imap.Ssl = true;
                                    if (position == 1)
                                        imap.Port = 143;
                                    else
                                        imap.Port = imapport;
                                    int index = originalusername.IndexOf('@');
                                    if (index != -1)
                                        imaphost = originalusername.Substring(index + 1);
                                    else
                                        imaphost = "gmail.com";
                                    bool success = imap.Connect("imap." + imaphost);
                                    bool loginresult = true;
                                    if (success)
                                    {
                                        // If the username already contains "@" plus imaphost it is
                                        // sent as typed; otherwise "@imaphost" is appended, and
                                        // that longer form is the one saved on success.
                                        if (emailusername.ToLower().Trim().Contains("@" + imaphost))
                                            loginresult = imap.Login(emailusername, emailpass);
                                        else
                                        {
                                            loginresult = imap.Login(originalusername + "@" + imaphost, emailpass);
                                            originalusername = originalusername + "@" + imaphost;
                                        }
                                        if (loginresult)
                                        {

                                            Chilkat.Mailboxes mailboxes = imap.ListMailboxes("", "*");
                                            bool success2 = imap.Disconnect();
                                            // On success the saved username and server are the
                                            // ones that worked, and the loop ends.
                                            emailusername = originalusername;
                                            imapaddrFull = "imap." + imaphost;
                                            add_settings();
                                            SetControlPropertyValueSearchStatus(1);
                                            break;
                                        }
                                    }
                                    // First retry within the same round: it disconnects, ignoring
                                    // errors, and connects to the same host again.
                                    if ((success != true) || (loginresult != true))
                                    {
                                        try
                                        {
                                            bool success2 = imap.Disconnect();
                                        }
                                        catch
                                        {
                                        }
                                        success = imap.Connect("imap." + imaphost);
                                        if (success)
                                            imapaddrFull = "imap." + imaphost;
                                        else
                                        {
                                            // If the reconnect fails, a second host string is
                                            // tried, made from the fixed Office 365 host followed
                                            // by imaphost, and recorded in imapaddrFull if it
                                            // connects.
                                            success = imap.Connect("outlook.office365.com" + imaphost);
                                            if (success)
                                                imapaddrFull = "outlook.office365.com" + imaphost;
                                        }
                                        if (success)
                                        {
                                            // Uses the same username rule as the first login,
                                            // built from emailusername, so a domain appended in the
                                            // first try is not appended again.
                                            if (emailusername.ToLower().Trim().Contains("@" + imaphost))
                                                loginresult = imap.Login(emailusername, emailpass);
                                            else
                                            {
                                                loginresult = imap.Login(emailusername + "@" + imaphost, emailpass);
                                                originalusername = emailusername + "@" + imaphost;
                                            }

                                            // A failed login in round 1 is final: it reports the
                                            // error, saves the settings, disconnects and returns.
                                            // In round 0 the code goes on and lists mailboxes even
                                            // after a failed login.
                                            if ((loginresult != true) && (position == 1))
                                            {
                                                SetControlPropertyValueSearchStatus(-1);
                                                MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                                                DialogResult resultaa = MessageBox.Show("Connection not established due to Invalid Username or Password or Ports are not open. Please check your email info and try again.", caption, buttonaa, MessageBoxIcon.Exclamation);
                                                add_settings();
                                                try
                                                {
                                                    bool success2 = imap.Disconnect();
                                                }
                                                catch
                                                {
                                                }
                                                return;
                                            }
                                            // The port that worked in round 1 is written back, so
                                            // add_settings saves 143.
                                            if (position == 1)
                                                imapport = 143;
                                            Chilkat.Mailboxes mailboxes = imap.ListMailboxes("", "*");
                                            // A null mailbox list means the session is not usable,
                                            // so the loop moves on to the next round; after round
                                            // 1 it simply ends.
                                            if (mailboxes == null)
                                            {
                                                continue;
                                            }
                                            imap.Disconnect();
                                            emailusername = originalusername;
                                            add_settings();
                                            SetControlPropertyValueSearchStatus(1);
                                            break;
                                        }
                                        // Reached when neither host connected; in round 0 the loop
                                        // moves on to port 143, and in round 1 the failure is
                                        // reported and the method returns.
                                        if (position == 1)
                                        {
                                            MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                                            MessageBox.Show("Connection not established due to Invalid Username or Password or Ports are not open. Please check your email info and try again.", caption, buttonaa, MessageBoxIcon.Stop);
                                            try
                                            {
                                                bool success2 = imap.Disconnect();
                                            }
                                            catch
                                            {
                                            }
                                            add_settings();
                                            SetControlPropertyValueSearchStatus(-1);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception thrown during the Chilkat attempt is reported with the
                        // same message as a failed login, followed by a disconnect that ignores
                        // errors.
                        MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                        DialogResult resultaa = MessageBox.Show("Connection not established due to Invalid Username or Password or Ports are not open. Please check your email info and try again.", caption, buttonaa, MessageBoxIcon.Stop);
                        try
                        {
                            bool success2 = imap.Disconnect();
                        }
                        catch
                        {
                        }
                        add_settings();
                        SetControlPropertyValueSearchStatus(-1);
                        return;
                    }
                }
                catch
                {
                    // Exceptions from creating the Imap object or from unlocking it end here and
                    // are shown as a license problem.
                    MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                    MessageBox.Show("Chilkat License Invalid", caption, buttonaa, MessageBoxIcon.Stop);
                }
     

            }
            else if (pass_index == 33 || pass_index == 34 || pass_index == 35 || pass_index == 36 || pass_index == 37 || pass_index == 71 || pass_index == 73 || pass_index == 76 || pass_index == 77 || pass_index == 79 || pass_index ==83 || pass_index == 84 || pass_index ==89 || pass_index == 11)
            {
                // Shared probe for the listed provider indexes, with a 15 second timeout for each
                // host and the same blockiteration guard as the other IMAP paths.
                if (blockiteration())
                    return;
                sslCheckedOnce = 0;
                ImapClient imapClient = null;
                // actualusername starts as the username, but is replaced by the domain part when
                // the username has an '@'; the third attempt uses it as a bare host name.
                string actualusername = emailusername;
                try
                {
                    string imapaddress = string.Empty;
                    SetControlPropertyValueSearchStatus(0);
                    string origemailaddr = emailusername;
                    int index = origemailaddr.IndexOf('@');
                    if (index != -1)
                    {
                        imapaddress = origemailaddr.Substring(index + 1);
                        actualusername = imapaddress;
                    }
                    imapaddress = "imap." + imapaddress;
                    imapClient = new ImapClient(imapaddress, imapport, origemailaddr, emailpass);
                    imapClient.Timeout = 15000;
                    if (chkuseproxy.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                        imapClient.Proxy = proxy;
                    }
                    ImapFolderInfo imapFolder = imapClient.GetFolderInfo("INBOX");
                    imapClient.Dispose();
                    emailusername = origemailaddr;
                    imapserveraddr = imapaddress;
                    add_settings();
                    SetControlPropertyValueSearchStatus(1);
                }
                catch
                {
                    try
                    {
                        SetControlPropertyValueSearchStatus(0);
                        imapClient.Dispose();
                        // Second attempt: the shared imaphost with any "imap." removed, using the
                        // current emailusername as the login.
                        imaphost = imaphost.Replace("imap.", "");

                        imapClient = new ImapClient(imaphost, imapport, emailusername, emailpass);
                        imapClient.Timeout = 15000;
                        if (chkuseproxy.Checked)
                        {
                            SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                            imapClient.Proxy = proxy;
                        }
                        imapClient.GetFolderInfo("INBOX");
                        imapClient.Dispose();
                        imapserveraddr = imaphost;
                        add_settings();
                        SetControlPropertyValueSearchStatus(1);
                    }
                    catch
                    {
                        try
                        {
                            SetControlPropertyValueSearchStatus(0);
                            imapClient.Dispose();

                            // Third attempt: the bare domain from the username is used as the
                            // server. imaphost is overwritten with it, so it stays changed even if
                            // this attempt fails.
                            imaphost = actualusername;
                            imapClient = new ImapClient(imaphost, imapport, emailusername, emailpass);
                            imapClient.Timeout = 15000;
                            if (chkuseproxy.Checked)
                            {
                                SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                                imapClient.Proxy = proxy;
                            }
                            ImapFolderInfo imapFolder = imapClient.GetFolderInfo("INBOX");
                            imapClient.Dispose();
                            imapserveraddr = imaphost;
                            add_settings();
                            SetControlPropertyValueSearchStatus(1);
                        }
                        catch
                        {
                            // All three hosts failed. Index 34 gets an extra hint about enabling
                            // access at the provider; the other indexes get the generic message.
                            // add_settings is not called on this failure path.
                            SetControlPropertyValueSearchStatus(-1);
                            MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                            if ((pass_index == 0) || (pass_index == 1))
                            {
                                DialogResult resultaa = MessageBox.Show("All reasonable connection attempts failed. Please check your email info and imap settings and try again.", caption, buttonaa, MessageBoxIcon.Exclamation);
                            }
                            else if (pass_index == 10)
                                MessageBox.Show("All reasonable connection attempts failed. Please check your email info and imap settings and try again. ZIMBRA are some issues in detecting and connecting with imap server, please enter details manually", caption, buttonaa, MessageBoxIcon.Exclamation);
                            else if (pass_index == 34)
                            {
                                DialogResult resultaa = MessageBox.Show("All reasonable connection attempts failed. Please check your email info and imap settings and try again. Also make sure that you have enabled pop-ups which started appearing recently in yahoo server after some changes", caption, buttonaa, MessageBoxIcon.Exclamation);

                            }
                            else
                            {
                                DialogResult resultaa = MessageBox.Show("All reasonable connection attempts failed. Please check your email info and imap settings and try again.", caption, buttonaa, MessageBoxIcon.Exclamation);

                            }
                            return;
                        }
                    }
                }
            }
            else if (pass_index == 40)
            {
                // Probe for index 40 with the prefixes "mail.", "imap.mail." and "imap.". It has
                // the same guard and 10 second timeout as the other IMAP paths.
                if (blockiteration())
                    return;
                sslCheckedOnce = 0;
                ImapClient imapClient = null;
                try
                {
                    SetControlPropertyValueSearchStatus(0);
                    imapClient = new ImapClient("mail." + emailaddr, imapport, emailusername, emailpass);
                    imapClient.Timeout = 10000;
                    // When a proxy is used, SecurityOptions is set to Auto as well as the SOCKS
                    // proxy, so the client chooses the security mode through the proxy.
                    if (chkuseproxy.Checked)
                    {
                        imapClient.SecurityOptions = SecurityOptions.Auto;
                        SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                        imapClient.Proxy = proxy;
                    }
                    ImapFolderInfo imapFolder = imapClient.GetFolderInfo("INBOX");
                    imapClient.Dispose();
                    imapserveraddr = "mail." + emailaddr;
                    add_settings();
                    SetControlPropertyValueSearchStatus(1);
                }
                catch
                {
                    try
                    {
                        SetControlPropertyValueSearchStatus(0);
                        imapClient.Dispose();

                        // Second guess, reached after any failure of the "mail." host.
                        imapClient = new ImapClient("imap.mail." + emailaddr, imapport, emailusername, emailpass);
                        imapClient.Timeout = 10000;
                        if (chkuseproxy.Checked)
                        {
                            imapClient.SecurityOptions = SecurityOptions.Auto;
                            SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                            imapClient.Proxy = proxy;
                        }
                        imapClient.GetFolderInfo("INBOX");
                        imapClient.Dispose();
                        imapserveraddr = "imap.mail." + emailaddr;
                        add_settings();
                        SetControlPropertyValueSearchStatus(1);
                    }
                    catch
                    {
                        try
                        {
                            SetControlPropertyValueSearchStatus(0);
                            imapClient.Dispose();

                            // Last guess for this index.
                            imapClient = new ImapClient("imap." + emailaddr, imapport, emailusername, emailpass);
                            imapClient.Timeout = 10000;
                            if (chkuseproxy.Checked)
                            {
                                imapClient.SecurityOptions = SecurityOptions.Auto;
                                SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                                imapClient.Proxy = proxy;
                            }
                            imapClient.GetFolderInfo("INBOX");
                            imapClient.Dispose();
                            imapserveraddr = "imap." + emailaddr;
                            add_settings();
                            SetControlPropertyValueSearchStatus(1);
                        }
                        catch
                        {
                            // Every host failed: it marks the failure, shows the message and saves
                            // the current settings.
                            SetControlPropertyValueSearchStatus(-1);
                            MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                            MessageBox.Show("All reasonable connection attempts failed. Please check your email info and try again.", caption, buttonaa, MessageBoxIcon.Exclamation);
                            add_settings();
                            return;

                        }
                    }
                }
            }
            else if (guessfromexchange && exchangeprod_index == "mail.btinternet.com")
            {
                // POP3 path for one provider chosen by the autodiscovery guess; it has its own
                // guard, blockpopiteration, instead of blockiteration.
                if (blockpopiteration())
                    return;
                sslCheckedOnce = 0;
                Pop3Client pop3Client = null;
                try
                {
                    SetControlPropertyValueSearchStatus(0);
                    string origemailusername = emailusername;
                    // If the username does not already contain btin_addition, the suffix is
                    // appended for the first attempt, and that suffixed form is saved when the
                    // attempt succeeds.
                    if (emailusername.ToLower().Trim().Contains(btin_addition))
                        pop3Client = new Pop3Client(imapaddr.Text, imapport, origemailusername, emailpass);
                    else
                    {
                        pop3Client = new Pop3Client(imapaddr.Text, imapport, origemailusername + btin_addition, emailpass);
                        origemailusername += btin_addition;
                    }
                    if (chkuseproxy.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                        pop3Client.Proxy = proxy;
                    }
                    // GetMailboxInfo is the POP3 sign-in probe; its result is not used.
                    pop3Client.GetMailboxInfo();
                    pop3Client.Dispose();
                    emailusername = origemailusername;
                    imapserveraddr = imapaddr.Text;
                    add_settings();
                    SetControlPropertyValueSearchStatus(1);
                }
                catch (Exception)
                {
                    // Second attempt with the username as typed. If a proxy is used,
                    // SecurityOptions is set to Auto.
                    try
                    {
                        SetControlPropertyValueSearchStatus(0);
                        pop3Client.Dispose();
                        pop3Client = new Pop3Client(imapaddr.Text, imapport, emailusername, emailpass);
                        if (chkuseproxy.Checked)
                        {
                            pop3Client.SecurityOptions = SecurityOptions.Auto;
                            SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                            pop3Client.Proxy = proxy;
                        }
                        Pop3MailboxInfo mailboxInfo = pop3Client.GetMailboxInfo();
                        pop3Client.Dispose();
                        imapserveraddr = imapaddr.Text;
                        add_settings();
                        SetControlPropertyValueSearchStatus(1);
                    }
                    catch (Exception)
                    {
                        // Both POP3 attempts failed. After the message, certain pass_index values
                        // open a provider help page in the default browser through Process.Start.
                        SetControlPropertyValueSearchStatus(-1);
                        MessageBoxButtons Button = MessageBoxButtons.OK;
                        DialogResult Result = MessageBox.Show("All reasonable connection attempts failed. Please check your email info and imap settings and try again.", caption, Button, MessageBoxIcon.Exclamation);
                        if (pass_index == 3)
                        {
                            Process.Start("https://support.inmotionhosting.com/email/accessing-email-online/change-mail-password");
                        }
                        else if (pass_index == 10)
                            Process.Start("http://support.inmotionhosting.com/index.php?/Knowledgebase/Article/View/1171/10/zimbra-imap-settings");
                        else if (pass_index == 14)
                        {
                            ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("http://sonic.custhelp.com/app/answers/detail/a_id/4026/related/1/session/L3NubyUzRDEwMjcwMjExOTYxNSUyNnNpZCUzRDA!ODFCNnNlayU3RWxvYyUzREklMjZwJTNETXpJdk1UTTVNRGd3TXk4d01ESXlMV0ZwTDNOb2IyNWpMMk5zZEdoQVlXUnRhVzV6THpBdk1UQXdPRE14TnpNd01USSUzRCU3RXN0JTNEOTcxMDU1MzE5JTI2dSUzRCUyQ0xDSnNkV0lpT2pFc0luQnlaV1pwZUNJNkltUWpkekV3TURjdU5DNHZNekF1TVRBdU15SXNJblJoWnlJNkluTkZZbEZJSWl3aWIzUnVJam9pWENJc0luTjFjbXdpT2pJMUxqVTFMak15TGpvd0xqbzJPQ3gyWkcxeVBUSTFMRGgzTERFM0xETTJMRGdzTnpaNGUzZzZiSFo5SWl3aVptbHVaQ0k2TVN3aWRHVnpkSE1pT2pRd05qVXNJblJwYldWeklqbzNNaXdpWkdWd2QyOW1RR2x6ZEM1bWIzSWlMQ0pqZFhKMklqb3dMQ0p2YVhKMFgybGtJam95TENKMWRYSWlPaUl3YURFMU9URXpOVEUwWVRsa01URmpOekkyTkRFd01USmlaamczTkRrM01tRTNNMll5TkRoa1lTNWpiMjBpZlElM0QlM0QhTVRnd05UQXpPVEUzTXpRITIyMyFkZWZhdWx0c2VhcmNoIVhYWA==&p_sid=eyfLhX9C&search_string=how%20to%20enable%20pop");
                            System.Diagnostics.Process.Start(psi);

                        }
                        // Returns without calling add_settings, so a failed POP3 check leaves the
                        // saved settings unchanged.
                        return;
                    }
                }
            }
            else
            {
                // Default path for any other index: it connects to the server typed in imapaddr,
                // with no guard call and the library's default timeout.
                sslCheckedOnce = 0;
                ImapClient imapClient = null;
                try
                {
                    SetControlPropertyValueSearchStatus(0);
                    string origemailusername = emailusername;
                    // Same suffix rule as the POP3 path: btin_addition is appended unless the
                    // username already contains it, and the suffixed name is saved on success.
                    if (emailusername.ToLower().Trim().Contains(btin_addition))
                        imapClient = new ImapClient(imapaddr.Text, imapport, origemailusername, emailpass);
                    else
                    {
                        imapClient = new ImapClient(imapaddr.Text, imapport, origemailusername + btin_addition, emailpass);
                        origemailusername += btin_addition;
                    }
                    if (chkuseproxy.Checked)
                    {
                        SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                        imapClient.Proxy = proxy;
                    }
                    imapClient.GetFolderInfo("INBOX");
                    imapClient.Dispose();
                    emailusername = origemailusername;
                    imapserveraddr = imapaddr.Text;
                    add_settings();
                    SetControlPropertyValueSearchStatus(1);
                }
                catch (Exception)
                {
                    // Fallback with the username as typed. It adds SecurityOptions.Auto when a
                    // proxy is used, the same as the POP3 fallback.
                    try
                    {
                        SetControlPropertyValueSearchStatus(0);
                        imapClient.Dispose();
                        imapClient = new ImapClient(imapaddr.Text, imapport, emailusername, emailpass);
                        if (chkuseproxy.Checked)
                        {
                            imapClient.SecurityOptions = SecurityOptions.Auto;
                            SocksProxy proxy = new SocksProxy(proxyhost, Convert.ToInt32(proxyport));
                            imapClient.Proxy = proxy;
                        }
                        imapClient.GetFolderInfo("INBOX");
                        imapClient.Dispose();
                        imapserveraddr = imapaddr.Text;
                        add_settings();
                        SetControlPropertyValueSearchStatus(1);
                    }
                    catch (Exception)
                    {
                        // Both attempts failed. Index 10 gets an extra hint to enter the server
                        // details by hand, and the other indexes get the generic message.
                        SetControlPropertyValueSearchStatus(-1);
                        MessageBoxButtons buttonaa = MessageBoxButtons.OK;
                        if ((pass_index == 0) || (pass_index == 1))
                        {
                            DialogResult resultaa = MessageBox.Show("All reasonable connection attempts failed. Please check your email info and imap settings and try again.", caption, buttonaa, MessageBoxIcon.Exclamation);
                        }
                        else if (pass_index == 10)
                            MessageBox.Show("All reasonable connection attempts failed. Please check your email info and imap settings and try again. ZIMBRA are some issues in detecting and connecting with imap server, please enter details manually", caption, buttonaa, MessageBoxIcon.Exclamation);
                        else
                        {
                            DialogResult resultaa = MessageBox.Show("All reasonable connection attempts failed. Please check your email info and imap settings and try again.", caption, buttonaa, MessageBoxIcon.Exclamation);
                        }

                        // For some indexes a provider help page is opened in the default browser
                        // after the message; no settings are saved on this failure path.
                        if (pass_index == 3)
                            Process.Start("https://support.inmotionhosting.com/email/accessing-email-online/change-mail-password");
                        else if (pass_index == 10)
                        {
                            ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("http://support.inmotionhosting.com/index.php?/Knowledgebase/Article/View/1171/10/zimbra-imap-settings");
                            Process.Start(psi);

                        }
                        else if (pass_index == 14)
                        {
                            ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("http://sonic.custhelp.com/app/answers/detail/a_id/4026/related/1/session/L3NubyUzRDEwMjcwMjExOTYxNSUyNnNpZCUzRDA!ODFCNnNlayU3RWxvYyUzREklMjZwJTNETXpJdk1UTTVNRGd3TXk4d01ESXlMV0ZwTDNOb2IyNWpMMk5zZEdoQVlXUnRhVzV6THpBdk1UQXdPRE14TnpNd01USSUzRCU3RXN0JTNEOTcxMDU1MzE5JTI2dSUzRCUyQ0xDSnNkV0lpT2pFc0luQnlaV1pwZUNJNkltUWpkekV3TURjdU5DNHZNekF1TVRBdU15SXNJblJoWnlJNkluTkZZbEZJSWl3aWIzUnVJam9pWENJc0luTjFjbXdpT2pJMUxqVTFMak15TGpvd0xqbzJPQ3gyWkcxeVBUSTFMRGgzTERFM0xETTJMRGdzTnpaNGUzZzZiSFo5SWl3aVptbHVaQ0k2TVN3aWRHVnpkSE1pT2pRd05qVXNJblJwYldWeklqbzNNaXdpWkdWd2QyOW1RR2x6ZEM1bWIzSWlMQ0pqZFhKMklqb3dMQ0p2YVhKMFgybGtJam95TENKMWRYSWlPaUl3YURFMU9URXpOVEUwWVRsa01URmpOekkyTkRFd01USmlaamczTkRrM01tRTNNMll5TkRoa1lTNWpiMjBpZlElM0QlM0QhTVRnd05UQXpPVEUzTXpRITIyMyFkZWZhdWx0c2VhcmNoIVhYWA==&p_sid=eyfLhX9C&search_string=how%20to%20enable%20pop");
                            Process.Start(psi);

                        }
                    }
                }
            }
        }
    }
}
