using System;
namespace QuadeRio
{
    public partial class Wizard
    {
        //this function appends a line of text to the txt log file in the save folder
        private void WriteToLogFile(String LogText)
        {
            try
            {
                System.IO.StreamWriter writer;
                System.IO.FileStream fsLog = null;
                System.IO.FileInfo objLog;
                string logFilePath = strLogDirectory + "\\" + SyveTra.Properties.Resources.LogFileName;
                objLog = new System.IO.FileInfo(logFilePath);

                if (!objLog.Exists)
                {
                    fsLog = objLog.Create();
                }
                else
                {
                    fsLog = new System.IO.FileStream(logFilePath, System.IO.FileMode.Append);
                }


                writer = new System.IO.StreamWriter(fsLog);
                writer.WriteLine(LogText);
                writer.Close();
            }
            catch
            {
                //do nothing        
            }
        }
        //this function builds one CSV row from the message fields and saves the message attachments
        private string ExtractEmailAddress(Aspose.Email.Mapi.MapiMessage Message, Aspose.Email.MailMessage Mail, String exportPath)
        {
            String EmailAddressExtracted = String.Empty;
            char Quote = (char)34;
            char Comma = (char)44;
            try
            {
                try
                {
                    DateTime dtDate = Message.DeliveryTime;
                    EmailAddressExtracted = EmailAddressExtracted + Quote + dtDate + Quote + Comma;
                }
                catch
                {
                    EmailAddressExtracted = EmailAddressExtracted + (Quote).ToString() + (Quote).ToString() + (Comma).ToString();
                }


                try
                {
                    EmailAddressExtracted = EmailAddressExtracted + Quote + Message.Subject.Replace("\"", "\"\"") + Quote + Comma;
                }
                catch
                {
                    EmailAddressExtracted = EmailAddressExtracted + (Quote).ToString() + (Quote).ToString() + (Comma).ToString();
                }

                try
                {
                    String strBody = Message.Body;
                    strBody = strBody.Replace(",", "");

                    if (strBody.Length > 32500)
                    {
                        strBody = strBody.Remove(32500);
                    }
                    strBody = strBody.Replace("\"", "\"\"");

                    EmailAddressExtracted = EmailAddressExtracted + Quote + strBody + Quote + Comma;
                }
                catch
                {
                    EmailAddressExtracted = EmailAddressExtracted + (Quote).ToString() + (Quote).ToString() + (Comma).ToString();
                }

                try
                {
                    String strFrom = Message.SenderEmailAddress;
                    strFrom = strFrom.Replace(",", "");
                    strFrom = strFrom.Replace(";", "").Replace("\"", "\"\"");

                    EmailAddressExtracted = EmailAddressExtracted + Quote + strFrom + Quote + Comma;
                }
                catch
                {
                    EmailAddressExtracted = EmailAddressExtracted + (Quote).ToString() + (Quote).ToString() + (Comma).ToString();
                }

                try
                {
                    String strSentTo = string.Empty;
                    try
                    {
                        strSentTo = Mail.To[0].ToString();
                        for (int j = 1; j < Mail.To.Count; j++)
                            strSentTo += " " + Mail.To[j].ToString();
                    }
                    catch
                    {
                        strSentTo = Message.DisplayTo;
                    }

                    strSentTo = strSentTo.Replace(",", "");
                    strSentTo = strSentTo.Replace(";", "").Replace("\"", "\"\"");
                    EmailAddressExtracted = EmailAddressExtracted + Quote + strSentTo + Quote + Comma;
                }
                catch
                {
                    EmailAddressExtracted = EmailAddressExtracted + (Quote).ToString() + (Quote).ToString() + (Comma).ToString();
                }

                try
                {

                    String strSentCC = Message.DisplayCc;
                    strSentCC = strSentCC.Replace(",", "");
                    strSentCC = strSentCC.Replace(";", "").Replace("\"", "\"\"");
                    EmailAddressExtracted = EmailAddressExtracted + Quote + strSentCC + Quote + Comma;
                }
                catch
                {
                    EmailAddressExtracted = EmailAddressExtracted + (Quote).ToString() + (Quote).ToString() + (Comma).ToString();
                }

                try
                {
                    String strAttachments = string.Empty;
                    foreach (Aspose.Email.Mapi.MapiAttachment att in Message.Attachments)
                    {
                        String strDisplayFileName = string.Empty;
                        if (att.LongFileName != null)
                        {
                            strDisplayFileName = att.LongFileName;
                        }
                        else if (att.DisplayName != null)
                        {
                            strDisplayFileName = att.DisplayName;
                        }
                        else if (att.FileName != null)
                        {
                            strDisplayFileName = att.FileName;
                        }
                        if (strDisplayFileName.Length > 0)
                        {
                            strAttachments += strDisplayFileName;
                            strAttachments += ";";
                        }
                    }
                    EmailAddressExtracted = EmailAddressExtracted + Quote + strAttachments + Quote + Comma;
                }
                catch
                {
                    EmailAddressExtracted = EmailAddressExtracted + (Quote).ToString() + (Quote).ToString() + (Comma).ToString();
                }

                try
                {
                    //save the messages attachment                
                    String strSaveMsg = string.Empty;
                    foreach (Aspose.Email.Mapi.MapiAttachment att in Message.Attachments)
                    {

                        String strDisplayFileName = string.Empty;
                        if (att.LongFileName != null)
                        {
                            strDisplayFileName = att.LongFileName;
                        }
                        else if (att.DisplayName != null)
                        {
                            strDisplayFileName = att.DisplayName;
                        }
                        else if (att.FileName != null)
                        {
                            strDisplayFileName = att.FileName;
                        }

                        try
                        {
                            if (strDisplayFileName != null)
                            {
                                String AttYearPathTmp = exportPath + SyveTra.Properties.Resources.AttachmentPath;
                                if (!System.IO.Directory.Exists(AttYearPathTmp))
                                {
                                    System.IO.Directory.CreateDirectory(AttYearPathTmp);
                                }
                                String AttBaseFull = System.IO.Path.GetFullPath(AttYearPathTmp);
                                if (!AttBaseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                                {
                                    AttBaseFull += System.IO.Path.DirectorySeparatorChar;
                                }
                                String AttFileFull = System.IO.Path.GetFullPath(AttYearPathTmp + "\\" + strDisplayFileName);
                                String AttFileFirst = AttFileFull;
                                for (int n = 2; System.IO.File.Exists(AttFileFull); n++)
                                    AttFileFull = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(AttFileFirst), System.IO.Path.GetFileNameWithoutExtension(AttFileFirst) + " (" + n + ")" + System.IO.Path.GetExtension(AttFileFirst));
                                if (AttFileFull.StartsWith(AttBaseFull, StringComparison.OrdinalIgnoreCase))
                                {
                                    att.Save(AttFileFull);
                                    strSaveMsg = AttYearPathTmp;
                                }
                            }
                        }
                        catch { }
                    }
                    EmailAddressExtracted = EmailAddressExtracted + Quote + strSaveMsg + Quote + Comma;
                }
                catch
                {
                    EmailAddressExtracted = EmailAddressExtracted + (Quote).ToString() + (Quote).ToString() + (Comma).ToString();
                }



            }
            catch
            {
                //do nothing
            }

            return EmailAddressExtracted;
        }

        public System.Collections.Generic.List<string> ExtractEmails(string textToScrape)
        {
            System.Text.RegularExpressions.Regex emailSelectionRegex = new System.Text.RegularExpressions.Regex(SyveTra.Properties.Resources.cEmailRegax, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match match = emailSelectionRegex.Match(textToScrape);
            System.Collections.Generic.List<string> emailsList = new System.Collections.Generic.List<string>();
            while (match.Success)
            {
                if (!emailsList.Contains(match.Value))
                {
                    emailsList.Add(match.Value);
                }
                match = match.NextMatch();
            }
            return emailsList;
        }

        // this function is to split the address and push it into the list on the fly
        private string ExtractEmailAddressOnTheFly(Aspose.Email.Mapi.MapiMessage Message, Aspose.Email.MailMessage Mail, String exportPath)
        {
            String EmailAddressExtracted = string.Empty;
            String AddNewItem = "\r\n";
            try
            {
                if (chkExtractAddresses.Checked) // to check if this option is enabled
                {
                    //From
                    try
                    {
                        if (chkExtractFromAddress.Checked)
                        {
                            String strFrom = Message.SenderEmailAddress;
                            strFrom = strFrom.Replace(",", "");

                            if (strFrom.Length > 0)
                            {
                                String strFromUserName = string.Empty;
                                Int32 indexOfUserName = strFrom.IndexOf(' ');
                                if (indexOfUserName != -1)
                                {
                                    strFromUserName = strFrom.Substring(0, indexOfUserName);
                                    String strRegexHolder = "^[\\w \\-_.]+@";
                                    if (strFrom.IndexOf(strRegexHolder, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        strFrom = strFrom.Replace(strRegexHolder, "");
                                    }
                                }

                                bool bAlreadyExists = false;
                                for (int index = 0; index < lstExtractedAddresses.Count; index++)
                                {
                                    String strExisting = lstExtractedAddresses[index];
                                    if (strExisting.Equals(strFrom, StringComparison.OrdinalIgnoreCase) || strExisting.EndsWith("<" + strFrom + ">", StringComparison.OrdinalIgnoreCase))
                                    {
                                        bAlreadyExists = true;
                                        break;
                                    }
                                    else if (strFromUserName.Length > 0)
                                    {
                                        if (strExisting.IndexOf(strFromUserName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            bAlreadyExists = true;
                                            break;
                                        }
                                    }
                                }

                                if (bAlreadyExists == false)
                                {
                                    lstExtractedAddresses.Add(strFrom);
                                    EmailAddressExtracted = EmailAddressExtracted + strFrom + AddNewItem;
                                }
                            }
                        }
                    }
                    catch
                    {
                        //do nothing
                    }

                    //To
                    try
                    {
                        if (chkExtractToAddresses.Checked)
                        {
                            String strTO = string.Empty;
                            for (int j = 0; j < Mail.To.Count; j++)
                            {
                                try
                                {
                                    strTO = Mail.To[j].ToString();
                                    strTO = strTO.Replace(",", "");
                                    if (strTO.Length > 0)
                                    {
                                        String strTOUserName = string.Empty;
                                        Int32 indexOfUserName = strTO.IndexOf(' ');
                                        if (indexOfUserName != -1)
                                        {
                                            strTOUserName = strTO.Substring(0, indexOfUserName);
                                            String strRegexHolder = "^[\\w \\-_.]+@";
                                            if (strTO.IndexOf(strRegexHolder, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strTO = strTO.Replace(strRegexHolder, "");
                                            }
                                        }

                                        bool bAlreadyExists = false;
                                        for (int index = 0; index < lstExtractedAddresses.Count; index++)
                                        {
                                            String strExisting = lstExtractedAddresses[index];
                                            if (strExisting.Equals(strTO, StringComparison.OrdinalIgnoreCase) || strExisting.EndsWith("<" + strTO + ">", StringComparison.OrdinalIgnoreCase))
                                            {
                                                bAlreadyExists = true;
                                                break;
                                            }
                                            else if (strTOUserName.Length > 0)
                                            {
                                                if (strExisting.IndexOf(strTOUserName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    bAlreadyExists = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (bAlreadyExists == false)
                                        {
                                            lstExtractedAddresses.Add(strTO);
                                            EmailAddressExtracted = EmailAddressExtracted + strTO + AddNewItem;
                                        }
                                    }
                                }
                                catch
                                {
                                    //do nothing
                                }
                            }
                        }
                    }
                    catch
                    {
                        //do nothing
                    }

                    //CC
                    try
                    {
                        if (chkExtractCcAddresses.Checked)
                        {
                            String strCC = string.Empty;
                            for (int j = 0; j < Mail.CC.Count; j++)
                            {
                                try
                                {
                                    strCC = Mail.CC[j].ToString();
                                    strCC = strCC.Replace(",", "");
                                    if (strCC.Length > 0)
                                    {
                                        String strCCUserName = string.Empty;
                                        Int32 indexOfUserName = strCC.IndexOf(' ');
                                        if (indexOfUserName != -1)
                                        {
                                            strCCUserName = strCC.Substring(0, indexOfUserName);
                                            String strRegexHolder = "^[\\w \\-_.]+@";
                                            if (strCC.IndexOf(strRegexHolder, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strCC = strCC.Replace(strRegexHolder, "");
                                            }
                                        }

                                        bool bAlreadyExists = false;
                                        for (int index = 0; index < lstExtractedAddresses.Count; index++)
                                        {
                                            String strExisting = lstExtractedAddresses[index];
                                            if (strExisting.Equals(strCC, StringComparison.OrdinalIgnoreCase) || strExisting.EndsWith("<" + strCC + ">", StringComparison.OrdinalIgnoreCase))
                                            {
                                                bAlreadyExists = true;
                                                break;
                                            }
                                            else if (strCCUserName.Length > 0)
                                            {
                                                if (strExisting.IndexOf(strCCUserName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    bAlreadyExists = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (bAlreadyExists == false)
                                        {
                                            lstExtractedAddresses.Add(strCC);
                                            EmailAddressExtracted = EmailAddressExtracted + strCC + AddNewItem;
                                        }
                                    }
                                }
                                catch
                                {
                                    //do nothing
                                }
                            }
                        }
                    }
                    catch
                    {
                        //do nothing
                    }

                    //BCC
                    try
                    {
                        if (chkExtractBccAddresses.Checked)
                        {
                            String strBCC = string.Empty;
                            for (int j = 0; j < Mail.Bcc.Count; j++)
                            {
                                try
                                {
                                    strBCC = Mail.Bcc[j].ToString();
                                    strBCC = strBCC.Replace(",", "");
                                    if (strBCC.Length > 0)
                                    {
                                        String strBCCUserName = string.Empty;
                                        Int32 indexOfUserName = strBCC.IndexOf(' ');
                                        if (indexOfUserName != -1)
                                        {
                                            strBCCUserName = strBCC.Substring(0, indexOfUserName);
                                            String strRegexHolder = "^[\\w \\-_.]+@";
                                            if (strBCC.IndexOf(strRegexHolder, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strBCC = strBCC.Replace(strRegexHolder, "");
                                            }
                                        }

                                        bool bAlreadyExists = false;
                                        for (int index = 0; index < lstExtractedAddresses.Count; index++)
                                        {
                                            String strExisting = lstExtractedAddresses[index];
                                            if (strExisting.Equals(strBCC, StringComparison.OrdinalIgnoreCase) || strExisting.EndsWith("<" + strBCC + ">", StringComparison.OrdinalIgnoreCase))
                                            {
                                                bAlreadyExists = true;
                                                break;
                                            }
                                            else if (strBCCUserName.Length > 0)
                                            {
                                                if (strExisting.IndexOf(strBCCUserName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    bAlreadyExists = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (bAlreadyExists == false)
                                        {
                                            lstExtractedAddresses.Add(strBCC);
                                            EmailAddressExtracted = EmailAddressExtracted + strBCC + AddNewItem;
                                        }
                                    }
                                }
                                catch
                                {
                                    //do nothing
                                }
                            }
                        }
                    }
                    catch
                    {
                        //do nothing
                    }

                    //Scrape Email Addresses from Content
                    try
                    {
                        if (chkExtractBodyAddresses.Checked)
                        {
                            String strContent = Message.Body;
                            strContent = strContent.Replace(",", "");
                            try
                            {
                                System.Collections.Generic.List<string> lstContentAddress = ExtractEmails(strContent);
                                for (int j = 0; j < lstContentAddress.Count; j++)
                                {
                                    try
                                    {
                                        String strEmail = lstContentAddress[j].ToString();
                                        strEmail = strEmail.Replace(",", "");
                                        if (strEmail.Length > 0)
                                        {
                                            String strEmailUserName = string.Empty;
                                            Int32 indexOfUserName = strEmail.IndexOf(' ');
                                            if (indexOfUserName != -1)
                                            {
                                                strEmailUserName = strEmail.Substring(0, indexOfUserName);
                                                String strRegexHolder = "^[\\w \\-_.]+@";
                                                if (strEmail.IndexOf(strRegexHolder, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    strEmail = strEmail.Replace(strRegexHolder, "");
                                                }
                                            }

                                            bool bAlreadyExists = false;
                                            for (int index = 0; index < lstExtractedAddresses.Count; index++)
                                            {
                                                String strExisting = lstExtractedAddresses[index];
                                                if (strExisting.Equals(strEmail, StringComparison.OrdinalIgnoreCase) || strExisting.EndsWith("<" + strEmail + ">", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    bAlreadyExists = true;
                                                    break;
                                                }
                                                else if (strEmailUserName.Length > 0)
                                                {
                                                    if (strExisting.IndexOf(strEmailUserName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                    {
                                                        bAlreadyExists = true;
                                                        break;
                                                    }
                                                }
                                            }

                                            if (bAlreadyExists == false)
                                            {
                                                lstExtractedAddresses.Add(strEmail);
                                                EmailAddressExtracted = EmailAddressExtracted + strEmail + AddNewItem;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        //do nothing
                                    }
                                }
                            }
                            catch
                            {
                                //do nothing
                            }
                        }
                    }
                    catch
                    {
                        //do nothing
                    }
                }

            }
            catch
            {
                //do nothing
            }

            return EmailAddressExtracted;
        }
    }
}
