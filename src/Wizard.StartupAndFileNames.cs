/*
 * Builds the wizard's starting state and the names used for saved messages. startProcedureC resets
 * selections and two index fields, hides several controls and points the output path box and save
 * dialog at the Desktop. It then appends a default name built from the current date; which branch
 * runs depends on cb_RootFolder, bPerSubfolderMode and
 * bClientMode. createFileName_cust_MapiMessage later reads
 * namingOptionIndex, which startProcedureC sets to 0, to pick one of ten name
 * layouts. The three link handlers start a process for the target of the first true flag in a
 * fixed order, so that order decides priority.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;

using System.Runtime.InteropServices;
using System.Security.Cryptography;

using SD = System.Drawing;
using SDI = System.Drawing.Imaging;
using SWF = System.Windows.Forms;

using Aspose.Email;
using Aspose.Email.Mapi;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml.xmp;

using BrightIdeasSoftware;

using MailBee.Imap;
using MailBee.Mime;
using MailBee;

using NReco.PdfGenerator;
using Aspose.Words;
using Aspose.Words.Rendering;
 
 
namespace QuadeRio
{
    public partial class Wizard : Form{

        /// <summary>
        /// Sets all defaults in a fixed order and always returns true, so callers get no failure
        /// signal from it. The rule list olvFunctions is set to index 0 first.
        /// Later branches may move that selection to 22 or 23 or delete entries, and they overwrite
        /// this default rather than depend on it.
        /// </summary>
        private bool startProcedureC()
        {
            // Index 0 selects the first entry of each list, so each list must already hold at
            // least one item when this runs.
            cmbCheckGatedChoice.SelectedIndex = 0;
            // Setting namingOptionIndex to 0 makes createFileName_cust_MapiMessage
            // use its first layout (subject, then day, month, year) until the value is changed.
            namingOptionIndex = 0;
            // namingComboBox is reset to index 0 here and then hidden and
            // disabled a few lines below, so it keeps this selection while hidden.
            namingComboBox.SelectedIndex = 0;
            cmbPresetHiddenChoice.SelectedIndex = 0;
            // SelectedSource starts at 0 and is later set to 22 or 23 in the
            // same step as the SelectedIndex of olvFunctions, so the field
            // always mirrors that list's selection.
            SelectedSource = 0;
            
            // hide controls
            namingComboBox.Visible = false;
            lblNamingLayout.Visible = false;
            // Both Visible and Enabled are cleared for these two controls, so they neither show
            // nor take input. c318611afc7a7fdf91e0c517983018119 below is only hidden and keeps its
            // Enabled state.
            namingComboBox.Enabled = false;
            lblNamingLayout.Enabled = false;
            c318611afc7a7fdf91e0c517983018119.Visible = false;
            
            // Set Default View List Element Values
            olvFunctions.SelectedIndex = 0;

            // cmbCheckGatedChoice is enabled exactly when
            // chkEnableGatedChoice is checked at the moment this line runs; this
            // method does not track later changes.
            if (chkEnableGatedChoice.Checked) cmbCheckGatedChoice.Enabled = true; else cmbCheckGatedChoice.Enabled = false;
            
            // The output path box starts at the user's Desktop folder. Each branch below appends a
            // backslash and a name to this text, so it has to hold the bare folder path at this
            // point.
            destinationTextBox.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The dialog's InitialDirectory is copied from the path box before any name is
            // appended, so it stays a folder.
            destinationSaveFileDialog.InitialDirectory = destinationTextBox.Text ;
            
            // set the company reference
            strCompanyReference = Fra.PD266("D" + "o" + "m" + "i" + "n" + "o" + " " + "L" + "o" + "t" + "u" + "s");
            
           // fname options
           string globvarFilenameDate_txt= string.Empty;
           // Both name parts start empty and are filled only inside the branches. The third branch
           // formats its own date variable instead of globvarFilenameDate_txt.
           string globvarBackupFile_txt = string.Empty;  
           
           // Exactly one of three layouts runs. The check box cb_RootFolder
           // takes priority, then the flag bPerSubfolderMode, and otherwise the
           // default branch runs.
           if(cb_RootFolder.Checked)
           {
               // DateTime.Now is formatted with the pattern that Fra.PD266 returns. The same call
               // appears in all three branches, so every default name uses one date format.
               System.DateTime globvarOnlydate_date = DateTime.Now;
               globvarFilenameDate_txt = globvarOnlydate_date.ToString(Fra.PD266("o" + "u" + "w"     + "d" + "d" + "o"     + "w"));


               globvarBackupFile_txt = string.Empty;
               // When bClientMode is set, the name starts with
               // strCustomFileNamePrefix followed by a fixed piece from Fra.PD266.
               // Otherwise a different fixed prefix is used. The date text always comes last.
               if (bClientMode)
                   globvarBackupFile_txt = strCustomFileNamePrefix + Fra.PD266("e" + "t" + "w" + "o"  + "F" + "w" + "y")   + globvarFilenameDate_txt;
               else
                   globvarBackupFile_txt = Fra.PD266("r" + "a" + "ń") + globvarFilenameDate_txt;
                
               // The dialog receives only the name; its folder comes from the InitialDirectory set
               // above. The path box gets the folder, a backslash and the same name.
               destinationSaveFileDialog.FileName = globvarBackupFile_txt;
            
               // Begin: Append to the Save As Folder Dir
               destinationTextBox.Text = destinationTextBox.Text + @"\" +  globvarBackupFile_txt;
            }
            else if(bPerSubfolderMode)
            {
                
               // This branch builds no prefix, so the formatted date alone becomes the dialog's
               // file name.
               System.DateTime globvarOnlydate_date = DateTime.Now;
               globvarFilenameDate_txt = globvarOnlydate_date.ToString(Fra.PD266("o" + "u" + "w"     + "d" + "d" + "o"     + "w"));
               
               // The dialog name has no suffix here, while the path box line below also appends a
               // fixed suffix from Fra.PD266 after the date.
               destinationSaveFileDialog.FileName = globvarFilenameDate_txt;
            
               // Begin: Append to the Save As Folder Dir
               destinationTextBox.Text = destinationTextBox.Text + @"\"  + globvarFilenameDate_txt + Fra.PD266(" " + "&" + " " + "B" + "a" + "l" + "k" + "l" + "i" + "s" + "t" + " " + ".xls");
            
            }
            else 
            {
                // Current date
                string globvarCurrentDate_txt= DateTime.Now.ToString(Fra.PD266("o" + "u" + "w"     + "d" + "d" + "o"     + "w"));
             
               // The prefix rule is the same as in the first branch:
               // strCustomFileNamePrefix plus the fixed piece when
               // bClientMode is set, otherwise the other fixed prefix.
               globvarBackupFile_txt = string.Empty;
               if (bClientMode)
                   globvarBackupFile_txt = strCustomFileNamePrefix + Fra.PD266("e" + "t" + "w" + "o"  + "F" + "w" + "y")   + globvarCurrentDate_txt;
               else
                   globvarBackupFile_txt = Fra.PD266("r" + "a" + "ń") + globvarCurrentDate_txt;
                
                // The dialog gets the bare name, while the path box below gets that name plus a
                // further Fra.PD266 suffix, so the two texts differ at the end.
                destinationSaveFileDialog.FileName = globvarBackupFile_txt;
                
                // Append to the Save As Folder Dir
                destinationTextBox.Text = destinationTextBox.Text + @"\" + globvarBackupFile_txt + Fra.PD266("(" + "1" + "0" + " " + "0" + "0" + "0" + " " + "c" + "o" + "n" + "t" + "a" + "c" + "t" + "s" + " " + "i" + "n" + " " + "1" + " " + "," + "t" + "x" + "t" + " " + "f" + "i" + "l" + "e" + ")");

            }
            
            // When bClientMode is set and clientName
            // equals one of two fixed Fra.PD266 values, a fixed rule entry is preselected. The
            // removal branch runs only when neither value matches, so a matched case keeps every
            // entry in the list.
            if (bClientMode && clientName == Fra.PD266("%" + "a" + "m" + "p" + ";" + "p" + "l" + ";")) {
                                                                                                           // Index 22 must exist here. The removals sit in the
                                                                                                           // last else, so they cannot have shortened the list
                                                                                                           // before this assignment.
                                                                                                           olvFunctions.SelectedIndex = 22;
                                                                                                           SelectedSource = 22;
                                                                                                           // These two controls are hidden only in the two
                                                                                                           // matched branches. In the other paths they keep the
                                                                                                           // visibility they had before this method ran.
                                                                                                           lblPresetHiddenChoice.Visible = false;
                                                                                                           cmbPresetHiddenChoice.Visible = false;
                                                                                                           EventArgs eve_GuI_ue = new EventArgs();
                                                                                                           // The selection handler is called directly, with the
                                                                                                           // list as sender and empty event data, so its work
                                                                                                           // for entry 22 is done before this method goes on.
                                                                                                           mailfilter_comBo_SelectedIndexChanged(olvFunctions, eve_GuI_ue);
                                                                                                       }
            else if (bClientMode && clientName == Fra.PD266("+" + "1" + ".")) {
                                                                                         // Same steps as the branch above but for entry 23.
                                                                                         // The field and the list selection are again set to
                                                                                         // the same value.
                                                                                         olvFunctions.SelectedIndex = 23;
                                                                                         SelectedSource = 23;
                                                                                         lblPresetHiddenChoice.Visible = false;
                                                                                         cmbPresetHiddenChoice.Visible = false;
                                                                                         EventArgs evt_GuI_ue = new EventArgs();
                                                                                         // The handler runs here for entry 23, after both
                                                                                         // controls are hidden.
                                                                                         mailfilter_comBo_SelectedIndexChanged(olvFunctions, evt_GuI_ue);
                                                                                     }
            else
            if (!(cbccc2ffd967400f260589b8228529326))
            {
                // DONT REGISTER AND WE REMOVE THE 8 ENHANCED GROUP RULES
                olvFunctions.Items[24].Remove();
                // Each Remove shifts the later entries down by one, so removing position 24 eight
                // times deletes the entries that were at positions 24 through 31. The list needs
                // at least 32 entries when this runs.
                olvFunctions.Items[24].Remove();
                olvFunctions.Items[24].Remove();
                olvFunctions.Items[24].Remove();
                olvFunctions.Items[24].Remove();
                olvFunctions.Items[24].Remove();
                olvFunctions.Items[24].Remove();
                olvFunctions.Items[24].Remove();
                // cc3ca75fe4cba463891470b0b73efe74c is hidden only together with the removals:
                // cbccc2ffd967400f260589b8228529326 must be false and neither match above may have
                // applied.
                cc3ca75fe4cba463891470b0b73efe74c.Visible = false;
            }
           
            
            // Choose a csv delimiter
            rbCsvDelimiterDefault.Checked = true;
            // Of the two delimiter choices, rbCsvDelimiterDefault starts checked and
            // rbCsvDelimiterCustom unchecked. txtCsvCustomDelimiter is
            // disabled in the same step.
            rbCsvDelimiterCustom.Checked = false;
            txtCsvCustomDelimiter.Enabled = false;
            
            // Default "Empty file & no email found" decision to automate
            chkAutomateNoEmailFound.Checked = true;

            // No path returns false. Any exception from the control calls above leaves the method
            // before this line and reaches the caller.
            return true;
        }    
  
        /// <summary>
        /// Builds a name for one message from its subject, sender and date parts, using the layout
        /// index namingOptionIndex, which has branches for 0 to 9. Each part is
        /// read in its own try block and stays empty if reading throws. A missing subject or sender
        /// therefore still yields a name made of the remaining parts and separators.
        /// </summary>
        private string createFileName_cust_MapiMessage(Aspose.Email.Mapi.MapiMessage globvarMapiMessage_mapi, Aspose.Email.MailMessage globvarMailObject_mail, int iMessageCount, string globvarCountryChar_txt)
        {
            // Stays empty when the layout index matches no branch, and that empty string is what
            // gets returned.
            string globvarBackupFName_txt = String.Empty;

            // Every part starts as an empty string, so a failed read leaves a blank segment in the
            // concatenation rather than null.
            string globvarEmailSubject_txt = String.Empty;
            string globvarEmailSenderName_txt = String.Empty;
            string globvarEmailSenderEmail_txt = String.Empty;
            string globvarMessageDateTime_str_DD = String.Empty;
            string globvarMessageDateTime_str_MM = String.Empty;
            string globvarMessageDateTime_str_YYYY= String.Empty;
            
            // The time parts are filled only together with the date parts and from the same
            // source, so either all six are set or, on an exception, those not yet assigned stay
            // empty.
            string globvarMessageDateTimeHH_str_HH = String.Empty;
            string globvarMessageDateTimeHH_str_MM = String.Empty;
            string globvarMessageDateTimeHH_str_SS = String.Empty;

            // separative filename chars
            try
             {
                // If Subject is null, ToString throws; the empty catch then leaves the subject
                // empty. An empty subject also leaves it empty.
                if (globvarMailObject_mail.Subject.ToString().Length > 0)
                {
                    globvarEmailSubject_txt = globvarMailObject_mail.Subject.ToString();
                     
                    // Each character that Windows forbids in file names, plus tab, line feed and
                    // carriage return, becomes an underscore, one Replace per character. For
                    // example, "Re: Q?" becomes "Re_ Q_".
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace(':', '_');
                    //f) asterix
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('*', '_');
                    //h) question mark
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('?', '_');
                    //k) greater than symbol
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('>', '_');
                    //l) less than symbol
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('<', '_');
                    //m) vertical bar
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('|', '_');
                    //o) quotes
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('"', '_');
                    //p) backslash
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('\\', '_');
                    //p.5) forwardslash
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('/', '_');
                    //p.9) TAB
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('\t', '_');
                    // p.9) ENTER
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('\n', '_');
                    // p.9) ENTER2
                    globvarEmailSubject_txt = globvarEmailSubject_txt.Replace('\r', '_');
                }

            }
             catch
            {
            }

             try
             {
                // If From is null, ToString throws and the catch leaves the sender part empty. The
                // text used is whatever From.ToString() returns.
                if (globvarMailObject_mail.From.ToString().Length > 0)
                {
                    globvarEmailSenderName_txt = globvarMailObject_mail.From.ToString();
                    // Forbidden characters become underscores, one Replace per character, as for
                    // the subject. For example, "Ann <ann@x>" becomes "Ann _ann@x_", because the @
                    // sign is kept.
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace(':', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('*', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('?', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('>', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('<', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('|', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('"', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('\\', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('/', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('\t', '_');
                    globvarEmailSenderName_txt = globvarEmailSenderName_txt.Replace('\n', '_');
                }
            }
            catch
            {
            }

            try
            {
                // The Date text is compared with a fixed value from Fra.PD266. If they are equal,
                // the date parts come from the MAPI message's DeliveryTime instead of the mail's
                // Date.
                if ((globvarMailObject_mail.Date.ToString()) != Fra.PD266("q" + "u" + "o" + "h" + "v" + "&" + "q" + "x" + ";" + "o" + "h" + "v" + "d" + "u" + "d" + "/" + "z" + "h" + "o" + ")" + " " + "3" + "4" + "7" + "8" + "8" + " " + "s" + "h" + "g" + "|" + "j" + "r" + "x" + "q" + "l" + "/" + "6" + "0" + "/" + "w" + "k" + "4" + "1" + "9" + "6" + ""))
                {
                    // The parts are plain numbers with no padding. A day of 5 and an hour of 9
                    // give "5" and "9", not "05" and "09".
                    globvarMessageDateTime_str_DD = globvarMailObject_mail.Date.Day.ToString();
                    globvarMessageDateTime_str_MM = globvarMailObject_mail.Date.Month.ToString();
                    globvarMessageDateTime_str_YYYY = globvarMailObject_mail.Date.Year.ToString();
                    
                    globvarMessageDateTimeHH_str_HH = globvarMailObject_mail.Date.Hour.ToString();
                    globvarMessageDateTimeHH_str_MM = globvarMailObject_mail.Date.Minute.ToString();
                    globvarMessageDateTimeHH_str_SS = globvarMailObject_mail.Date.Second.ToString();
                }
                else
                {
                    // If globvarMapiMessage_mapi is null, this throws and the catch leaves all six
                    // date and time parts empty.
                    globvarMessageDateTime_str_DD = globvarMapiMessage_mapi.DeliveryTime.Date.Day.ToString();
                    globvarMessageDateTime_str_MM = globvarMapiMessage_mapi.DeliveryTime.Date.Month.ToString();
                    globvarMessageDateTime_str_YYYY = globvarMapiMessage_mapi.DeliveryTime.Date.Year.ToString();
                    
                    globvarMessageDateTimeHH_str_HH = globvarMapiMessage_mapi.DeliveryTime.Hour.ToString();
                    globvarMessageDateTimeHH_str_MM = globvarMapiMessage_mapi.DeliveryTime.Minute.ToString();
                    globvarMessageDateTimeHH_str_SS = globvarMapiMessage_mapi.DeliveryTime.Second.ToString();
                }
            }
            catch
           {
            }


            // Separators come from two fixed Fra.PD266 values: one between named parts and one
            // between date numbers. Layout 4 adds a third value between the date and the time. Any
            // index other than 0 to 9 leaves the name empty.
            if (namingOptionIndex == 0)
            {
                // Layout 0 is subject, separator, then day, month, year.
                globvarBackupFName_txt =globvarEmailSubject_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarMessageDateTime_str_DD + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_YYYY;
            }
            else if (namingOptionIndex == 1)
            {
                // Layout 1 is sender, subject, then year, month, day.
                globvarBackupFName_txt= globvarEmailSenderName_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") +globvarEmailSubject_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarMessageDateTime_str_YYYY + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_DD;
            } else if (namingOptionIndex == 2)
            {
                // Layout 2 is sender and subject like layout 1, but with day, month, year.
                globvarBackupFName_txt = globvarEmailSenderName_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSubject_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarMessageDateTime_str_DD + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_YYYY;
            }
            else if (namingOptionIndex == 3)
            {
                // Layout 3 puts day, month, year first, then sender and subject.
                globvarBackupFName_txt = globvarMessageDateTime_str_DD + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_YYYY + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSenderName_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSubject_txt;
            }
            else if (namingOptionIndex == 4)
            {
                // Layout 4 is year, month, day, the distinct separator, then hour, minute and
                // second each followed by the name separator, then sender and subject.
                globvarBackupFName_txt = globvarMessageDateTime_str_YYYY + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_DD + Fra.PD266("$" + "}" + "6" + "") + globvarMessageDateTimeHH_str_HH + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarMessageDateTimeHH_str_MM + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarMessageDateTimeHH_str_SS + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSenderName_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSubject_txt;
            }
            else if (namingOptionIndex == 5)
            {
                // Layout 5 has only date and time. Hour and minute are joined with no separator,
                // so hour 11 and minute 5 give "115".
                globvarBackupFName_txt = globvarMessageDateTime_str_YYYY + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_DD + Fra.PD266("/" + ">" + " ") + globvarMessageDateTimeHH_str_HH +  globvarMessageDateTimeHH_str_MM ;
            }
            else if (namingOptionIndex == 6)
            {
                // Layout 6 is the sender, then the same date and time run as layout 5.
                globvarBackupFName_txt = globvarEmailSenderName_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarMessageDateTime_str_YYYY + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_DD + Fra.PD266("/" + ">" + " ") + globvarMessageDateTimeHH_str_HH +  globvarMessageDateTimeHH_str_MM;
            }
            else if (namingOptionIndex == 7)
            {
                // Layout 7 is month, day, year, then subject and sender.
                globvarBackupFName_txt = globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_DD + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_YYYY + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSubject_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSenderName_txt;
            }
            else if (namingOptionIndex == 8)
            {
                // Layout 8 is year, month, day, then sender and subject.
                globvarBackupFName_txt = globvarMessageDateTime_str_YYYY + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_MM + Fra.PD266("/" + ">" + " ") + globvarMessageDateTime_str_DD + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSenderName_txt + Fra.PD266("%" + "x" + "a" + "m" + "p" + ";") + globvarEmailSubject_txt;
            }
            else if (namingOptionIndex == 9)
                globvarBackupFName_txt = iMessageCount.ToString();
 
            // Layout 9 uses only iMessageCount, so 42 gives "42". No extension is added to any
            // layout here.
            return globvarBackupFName_txt;
        }
  
         private void trial_link_lbl_LinkClicked_FolderBr(object sender, EventArgs e)
         {

         } 
           
         /// <summary>
         /// Starts a process for the first matching target. If bClientMode is
         /// set, the target is the stored strCustomLinkTarget. Otherwise it is a
         /// fixed Fra.PD266 value picked by the first true flag among
         /// c4aafe5963428d08f856ebc3e976b75a1, c19267436a09219947db4e8a4941d94a6,
         /// cbc2c17b77fd740e34b03f62dacae3d83 and cb7aa593795f0690910229fbc59d6557c, with a
         /// fallback when none is set.
         /// </summary>
         private void linkLabel3_LinkClicked1_RESET(object sender, LinkLabelLinkClickedEventArgs e)
         {
             if (bClientMode)
             {
                 // Process.Start with a string hands the value to the shell, which opens it with
                 // its associated program. An exception from Start is not caught here and reaches
                 // the caller of the click event.
                 System.Diagnostics.Process.Start(strCustomLinkTarget);
             } 
             else if (c4aafe5963428d08f856ebc3e976b75a1)
             {
                 System.Diagnostics.Process.Start(Fra.PD266("4" + "t" + "f" + "1" + ":" + "/" + "/" + "+" + "3" + ";" + "4" + " " + "5" + ";" + "e" + "k" + "j" + ";" + "k" + "j" + ";" + "x" + " " + "}" + "2" + " " + "ø" + "2" + " " + "2" + "à" + "f" + " " + "}" + "â" + "Ø" + "À" + "3" + "·" + "×" + "|" + "Ö" + "ç" + "V" + "x" + "*" + "~" + "r" + "d" + "d" + "3" + ""));
             }
             else if (c19267436a09219947db4e8a4941d94a6)
             {
                 System.Diagnostics.Process.Start(Fra.PD266("4" + "t" + "f" + "1" + ":" + "/" + "/" + "w" + "i" + "z" + "+" + "m" + "h" + "i" + "t" + "u" + "z" + "+" + "c" + "s" + "/" + "z" + "+" + "|" + "(" + "#" + "|" + "(" + "2" + "|" + "(" + "’" + "&" + "Å" + "4" + "|" + "(" + "4" + "d" + "6" + "3" + "w" + "4" + "v" + "2" + "¥" + "’" + "À" + "3" + "¤" + "Ö" + "2" + "Ø" + "Ô" + "x" + "*" + "q" + "u" + "d" + "d" + "i" + "n" + "g" + "$" + "h" + "v" + "g" + "†" +  "·" + "v" + "¥" + "9" + "·" + "÷" + "â" + "¥" + "v" + "Ó" + ")" + "")); 
             } 
             else if (cbc2c17b77fd740e34b03f62dacae3d83)
             {
                 System.Diagnostics.Process.Start(Fra.PD266("5" + "u" + "g" + "2" + ";" + "v" + "x" + "v" + ":" + "/" + "/" + "w" + "l" + "x" + "_" + "z" + "l" + "x" + "x" + "v" + "w" + "^" + "u" + "w" + "x" + "r" + "|" + "{" + "l" + "x" + "q" + "7" + "l" + "6" + "}" + "x" + "1" + "x" + "\\" + "~" + "h" + "t" + "u" + "w" + "x" + "&" + "|" + "%" + "v" + "r" + "d" + "x" + "u"));
             }
             else if (cb7aa593795f0690910229fbc59d6557c)
             {
                 System.Diagnostics.Process.Start(Fra.PD266("/" + "y" + "k" + "s" + "m" + "k" + ":" + "y" + "m" + "x" + "s'" + "y" + "m" + "x" + "s" + "" + "w" + "w" + "y" + "§" + "6" + "6" + "6" + "6" + "z" + "^" + "^" + "a" + "j" + "m" + "z" + ";" + "M" + "S" + "U" + "u" + "z" + "k" + "g" + "f" + "z" + "k" + "}" + "}" + "T" + "x" + "k" + "y" + "z" + "n" + "k" + "^" + "Y" + "S" + "R" + "V" + "&" + "m" + "u" + "t" + ";" + "^" + "º" + "T" + "P" + "/" + "Æ" + "C" + "ï" + "0" + "£" + "º" + "i" + "r" + "r"  + "to" + "a" + "$" + "g" + "z" + "o" + "a" + "&" + "é" + ")" + "w" + "v" + "e"));
             }
             else
             {
                 // The fallback wraps its value in a ProcessStartInfo. On .NET Framework,
                 // UseShellExecute defaults to true, so it opens the same way as the string
                 // overload.
                 System.Diagnostics.ProcessStartInfo globvarDummySourceProcess_proc = new System.Diagnostics.ProcessStartInfo(Fra.PD266("5" + "u" + "g" + "2" + ";" + "v" + "x" + "v" + ":" + "/" + "/" + "y" + "v" + "b" + "4" + "." + "v" + "‚" + "i" + "r" + "l" + "-" + "5" + "5" + "/" + "9" + "w" + "m" + "v" + "x" + "s" + "g" + "x" + "i" + "m" + "v" + "y" + "^" + "x" + "i" + "v" + "-" + "z" + "i" + "=" + "y" + "m" + "x" + "i" + "|" + "w" + "e" + "x"  + "+" + "z" + "m" + "r" + "x" + "s" + "y" + "~" + "w" + "l" + "m" + "r" + "q" + "-" + "m" + "i" + "e" + "1" + "5" + "w'" + "g" + "6" + "5" + "0" + "%" + "w" + "x" + "l" + "k"));
                 System.Diagnostics.Process.Start(globvarDummySourceProcess_proc);
             }
         }
  
         /// <summary>
         /// Uses the same flag order and the same targets as linkLabel3_LinkClicked1_RESET, except
         /// that the cbc2c17b77fd740e34b03f62dacae3d83 branch passes a longer value to Fra.PD266.
         /// </summary>
         private void linkLabel3_LinkClicked_WEB(object sender, LinkLabelLinkClickedEventArgs e)
         {
             if (bClientMode)
             {
                 // The stored strCustomLinkTarget takes priority over every fixed
                 // target whenever bClientMode is set.
                 System.Diagnostics.Process.Start(strCustomLinkTarget);
             }
             else if (c4aafe5963428d08f856ebc3e976b75a1)
             {
                 System.Diagnostics.Process.Start(Fra.PD266("4" + "t" + "f" + "1" + ":" + "/" + "/" + "+" + "3" + ";" + "4" + " " + "5" + ";" + "e" + "k" + "j" + ";" + "k" + "j" + ";" + "x" + " " + "}" + "2" + " " + "ø" + "2" + " " + "2" + "à" + "f" + " " + "}" + "â" + "Ø" + "À" + "3" + "·" + "×" + "|" + "Ö" + "ç" + "V" + "x" + "*" + "~" + "r" + "d" + "d" + "3" + ""));
             }
             else if (c19267436a09219947db4e8a4941d94a6)
             {
                 System.Diagnostics.Process.Start(Fra.PD266("4" + "t" + "f" + "1" + ":" + "/" + "/" + "w" + "i" + "z" + "+" + "m" + "h" + "i" + "t" + "u" + "z" + "+" + "c" + "s" + "/" + "z" + "+" + "|" + "(" + "#" + "|" + "(" + "2" + "|" + "(" + "’" + "&" + "Å" + "4" + "|" + "(" + "4" + "d" + "6" + "3" + "w" + "4" + "v" + "2" + "¥" + "’" + "À" + "3" + "¤" + "Ö" + "2" + "Ø" + "Ô" + "x" + "*" + "q" + "u" + "d" + "d" + "i" + "n" + "g" + "$" + "h" + "v" + "g" + "†" +  "·" + "v" + "¥" + "9" + "·" + "÷" + "â" + "¥" + "v" + "Ó" + ")" + "")); 
             }
             else if (cbc2c17b77fd740e34b03f62dacae3d83)
             {
                 // This value is the matching one from linkLabel3_LinkClicked1_RESET with extra
                 // characters added at the end.
                 System.Diagnostics.Process.Start(Fra.PD266("5" + "u" + "g" + "2" + ";" + "v" + "x" + "v" + ":" + "/" + "/" + "w" + "l" + "x" + "_" + "z" + "l" + "x" + "x" + "v" + "w" + "^" + "u" + "w" + "x" + "r" + "|" + "{" + "l" + "x" + "q" + "7" + "l" + "6" + "}" + "x" + "1" + "x" + "\\" + "~" + "h" + "t" + "u" + "w" + "x" + "&" + "|" + "%" + "v" + "r" + "d" + "x" + "u" + "2" + "c" + "o" + "n" + "s" + "u" + "l" + "t" + "a" + "n" + "c" + "y"));
             }
             else if (cb7aa593795f0690910229fbc59d6557c)
             {
                 System.Diagnostics.Process.Start(Fra.PD266("/" + "y" + "k" + "s" + "m" + "k" + ":" + "y" + "m" + "x" + "s'" + "y" + "m" + "x" + "s" + "" + "w" + "w" + "y" + "§" + "6" + "6" + "6" + "6" + "z" + "^" + "^" + "a" + "j" + "m" + "z" + ";" + "M" + "S" + "U" + "u" + "z" + "k" + "g" + "f" + "z" + "k" + "}" + "}" + "T" + "x" + "k" + "y" + "z" + "n" + "k" + "^" + "Y" + "S" + "R" + "V" + "&" + "m" + "u" + "t" + ";" + "^" + "º" + "T" + "P" + "/" + "Æ" + "C" + "ï" + "0" + "£" + "º" + "i" + "r" + "r"  + "to" + "a" + "$" + "g" + "z" + "o" + "a" + "&" + "é" + ")" + "w" + "v" + "e"));
             }
             else
             {
                 System.Diagnostics.ProcessStartInfo globvarDummyProc_proc = new System.Diagnostics.ProcessStartInfo(Fra.PD266("5" + "u" + "g" + "2" + ";" + "v" + "x" + "v" + ":" + "/" + "/" + "y" + "v" + "b" + "4" + "." + "v" + "‚" + "i" + "r" + "l" + "-" + "5" + "5" + "/" + "9" + "w" + "m" + "v" + "x" + "s" + "g" + "x" + "i" + "m" + "v" + "y" + "^" + "x" + "i" + "v" + "-" + "z" + "i" + "=" + "y" + "m" + "x" + "i" + "|" + "w" + "e" + "x" + "+" + "z" + "m" + "r" + "x" + "s" + "y" + "~" + "w" + "l" + "m" + "r" + "q" + "-" + "m" + "i" + "e" + "1" + "5" + "w'" + "g" + "6" + "5" + "0" + "%" + "w" + "x" + "l" + "k"));
                 System.Diagnostics.Process.Start(globvarDummyProc_proc);
             }

         }
        
        /// <summary>
        /// This handler never uses strCustomLinkTarget. After the same first four
        /// flags, it checks c118f6a22ae4f91495b428b19c14ee7f4 and then
        /// c88cfa1be2340b101f20bbef25712f4ad. The c88cfa1be2340b101f20bbef25712f4ad branch and the
        /// final else pass the same value, so that flag does not change the target.
        /// </summary>
        private void linkLabel3_LinkClicked_BUY(object sender, LinkLabelLinkClickedEventArgs e)
         {
             if (c4aafe5963428d08f856ebc3e976b75a1)
             {
                 // Every branch here passes a ProcessStartInfo with default settings, so all
                 // targets open through the shell the same way.
                 System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Fra.PD266("4" + "t" + "f" + "1" + ":" + "/" + "/" + "+" + "3" + ";" + "4" + " " + "5" + ";" + "e" + "k" + "j" + ";" + "k" + "j" + ";" + "x" + " " + "}" + "2" + " " + "ø" + "2" + " " + "2" + "à" + "f" + " " + "}" + "â" + "Ø" + "À" + "3" + "·" + "×" + "|" + "Ö" + "ç" + "V" + "x" + "*" + "~" + "r" + "d" + "d" + "3" + "")));
             }
             else if (c19267436a09219947db4e8a4941d94a6)
             {
                 System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Fra.PD266("4" + "t" + "f" + "1" + ":" + "/" + "/" + "w" + "i" + "z" + "+" + "m" + "h" + "i" + "t" + "u" + "z" + "+" + "c" + "s" + "/" + "z" + "+" + "|" + "(" + "#" + "|" + "(" + "2" + "|" + "(" + "’" + "&" + "Å" + "4" + "|" + "(" + "4" + "d" + "6" + "3" + "w" + "4" + "v" + "2" + "¥" + "’" + "À" + "3" + "¤" + "Ö" + "2" + "Ø" + "Ô" + "x" + "*" + "q" + "u" + "d" + "d" + "i" + "n" + "g" + "$" + "h" + "v" + "g" + "†" +  "·" + "v" + "¥" + "9" + "·" + "÷" + "â" + "¥" + "v" + "Ó" + ")" + ""))); 
             } 
             else if (cbc2c17b77fd740e34b03f62dacae3d83)
             {
                 System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Fra.PD266("5" + "u" + "g" + "2" + ";" + "v" + "x" + "v" + ":" + "/" + "/" + "w" + "l" + "x" + "_" + "z" + "l" + "x" + "x" + "v" + "w" + "^" + "u" + "w" + "x" + "r" + "|" + "{" + "l" + "x" + "q" + "7" + "l" + "6" + "}" + "x" + "1" + "x" + "\\" + "~" + "h" + "t" + "u" + "w" + "x" + "&" + "|" + "%" + "v" + "r" + "d" + "x" + "u")));
             }
             else if (cb7aa593795f0690910229fbc59d6557c)
             {
                 System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Fra.PD266("/" + "y" + "k" + "s" + "m" + "k" + ":" + "y" + "m" + "x" + "s'" + "y" + "m" + "x" + "s" + "" + "w" + "w" + "y" + "§" + "6" + "6" + "6" + "6" + "z" + "^" + "^" + "a" + "j" + "m" + "z" + ";" + "M" + "S" + "U" + "u" + "z" + "k" + "g" + "f" + "z" + "k" + "}" + "}" + "T" + "x" + "k" + "y" + "z" + "n" + "k" + "^" + "Y" + "S" + "R" + "V" + "&" + "m" + "u" + "t" + ";" + "^" + "º" + "T" + "P" + "/" + "Æ" + "C" + "ï" + "0" + "£" + "º" + "i" + "r" + "r" + "to" + "a" + "$" + "g" + "z" + "o" + "a" + "&" + "é" + ")" + "w" + "v" + "e")));
             }
             else if (c118f6a22ae4f91495b428b19c14ee7f4)
             {
                 // Only this handler checks c118f6a22ae4f91495b428b19c14ee7f4, and it is reached
                 // only when all four earlier flags are false.
                 System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Fra.PD266(")" + "t" + "t" + "j" + "y" + "z" + "j" + ":" + "/" + "/" + "w" + "w" + "w" + "." + "l" + "{" + "q" + "q" + "q" + "." + "p" + "|" + "v" + "3" + "." + "p" + "y" + "/" + "v" + "2" + "§" + "8" + "2" + "2" + "0" + "4" + "4" + "2" + "ý"  + "9" + "y"  + "v" + "z" + ";" + "v" + ";" + "&" + "l" + "i" + "-" + "y" + "x" + "+" + "s"  + "v" + "z" + ";" + "x"  + "y" + "~" + "3" + "&" + "8" + "å" + " " + "3" + "(" + "%" + "3" + "ý" + "o" + "r" + "&" + "x" + "j" + "k" + "i" + "-" + "n" + "t" + "w" + "/" + "0" + "5" + "." + "0" + "&" + "1" + "9" + "/" + "7" + "/" + "3" + "1" + "6" + "4" + "9" + "ÿ" + "8" + "é" + ";" + "        " + "6" + "q" + "j" + "b" + "v" + "t" + "&" + "q" + "r" + "&" + "4" + "")));
             } 
             else if (c88cfa1be2340b101f20bbef25712f4ad)
             {
                 System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Fra.PD266("4" + "t" + "f" + "1" + ":" + "/" + "/" + "+" + "8" + "4" + "4" + ";" + "j" + "w" + "f" + "&" + "d" + "d" + "1" + "." + "w" + "k" + "d" + "w" + "r" + "e" + "u" + "d" + "q" + "1" + ";" + "6" + "v" + "e" + "s" + "w" + "k" + "h" + "v" + "i" + "6" + "w" + "b" + "6" + "w" + "1" + "6" + "%" + "~" + "%" + "'" + "o" + "p" + "q" + "l" + "f" + "w" + "c" + "q" + "p" + "w" + "n" + "g" + "v" + "%" + "1" + "x" + "h" + "5" + "w" + "/" + "9" + "m" + "r" + "f" + "y" + "x" + "/" + "h" + "a" + "1" + "w"  + "d" + "%" + "y" + "r" + "1" + "7" + "%" + ";" + "0" + "%" + "2" + "" + "")));
             }
             else
             {
                 System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Fra.PD266("4" + "t" + "f" + "1" + ":" + "/" + "/" + "+" + "8" + "4" + "4" + ";" + "j" + "w" + "f" + "&" + "d" + "d" + "1" + "." + "w" + "k" + "d" + "w" + "r" + "e" + "u" + "d" + "q" + "1" + ";" + "6" + "v" + "e" + "s" + "w" + "k" + "h" + "v" + "i" + "6" + "w" + "b" + "6" + "w" + "1" + "6" + "%" + "~" + "%" + "'" + "o" + "p" + "q" + "l" + "f" + "w" + "c" + "q" + "p" + "w" + "n" + "g" + "v" + "%" + "1" + "x" + "h" + "5" + "w" + "/" + "9" + "m" + "r" + "f" + "y" + "x" + "/" + "h" + "a" + "1" + "w"  + "d" + "%" + "y" + "r" + "1" + "7" + "%" + ";" + "0" + "%" + "2" + "" + "")));
             }
         } 
         
         private void extract_backgroundWorker_RunWorkerCompleted_rea(object sender, RunWorkerCompletedEventArgs e)
          {
          }


    }
} 
