using System;

namespace QuadeRio
{
    // Fixed names and texts of the message writer (Wizard.MessageWriter). Values that play the same role as a
    // string-table entry in Wizard.ImapFolderReader's twin code read that entry.
    public static class Constants
    {
        // IMAP/EWS folder separator and the characters a flattened folder name may not keep
        // (Wizard.ImapFolderReader: GetTargetFolderPart, ChilkatMailboxListed and the ten-entry replace list).
        public static readonly string cn_TRENNZEICHEN = StringTable.Get(21650);
        public static readonly string TextToFind1 = StringTable.Get(17579);
        public static readonly string TextToFind2 = StringTable.Get(18751);
        public static readonly string TextToFind3 = StringTable.Get(21916);
        public static readonly string TextToFind4 = StringTable.Get(32779);
        public static readonly string TextToFind5 = StringTable.Get(31135);
        public static readonly string TextToFind8 = StringTable.Get(31942);
        public static readonly string TextToFind9 = StringTable.Get(22503);
        public static readonly string TextToFind10 = StringTable.Get(22515);
        public static readonly string TextToFind11 = StringTable.Get(29599);
        // Exchange path marker (12 characters in the table: the callers skip 12 after it).
        public static readonly string cn_TRENNZEICHEN_PST2 = StringTable.Get(33143);
        public static readonly string cn_WIZARD_EWS_ALLPUBLICFOLDERSROOT = StringTable.Get(26946);
        public static readonly string cn_MBOX_FILENAME = StringTable.Get(33468);
        public static readonly string cnMailFolderNam = StringTable.Get(33477);

        public const string cn_EML_File_Extention = ".eml";
        public const string cn_msg_File_Extention = ".msg";
        public const string cn_MHT_File_Extention = ".mht";
        public const string cn_HTML_File_Extention = ".html";
        public const string cn_PDF_File_Extention = ".pdf";
        public const string cn_Print_PDF_File_Extention = ".pdf";
        public const string cn_RTF_File_Extention = ".rtf";
        public const string cn_DOC_File_Extention = ".doc";
        public const string cn_MBOX_File_Extention = ".mbox";
        public const string cnEml_Only = "";

        // cn_Temp_File_Prefix follows a folder path without a closing separator;
        // cn_Temp_Export_Prefix follows Path.GetTempPath().
        public const string cn_Temp_File_Prefix = "\\~tmp_";
        public const string cn_Temp_Export_Prefix = "~exp_";
        public const string cnPDF_InmemDoc = "~pdf_inmem";
        public const string cnPDF_Stamped_Doc = "~pdf_stamped";
        public const string cn_Attachment_Folder = "\\Attachments";
        public const string cn_Notes_Temp_Folder = "NotesTemp";
        public const string cn_Notes_Temp_Folder_Path = cn_Notes_Temp_Folder + "\\";
        public const string cn_Notes_Attachment_Item = "Attachments";

        public const string cn_Message_List_File = "MessageList";
        public const string cn_Message_List_Extention = ".csv";
        public const string cn_Message_List_Header_Csv = "\"Date\",\"Subject\",\"Body\",\"From\",\"To\",\"CC\",\"Attachments\",\"Attachment Folder\",";
        public const string cn_Message_List_Header_Html = "Email Address";
        public const string cn_Message_File_Prefix = "Message_";
        public const string cn_Message_File_Extention = ".html";

        public const string cn_MimeTag_Message = "message/rfc822";
        public const string cn_All_Extensions = "*.*";
        public const string cnHtmlWordBodyEnde = "</body></html>";
        public const string cnDemoWatermark = "Trial Version";
        // A message without a date reads as DateTime.MinValue; compared in the current culture.
        public static readonly string cnDeliveryTime = DateTime.MinValue.ToString();

        // Part of MailKit's "... is not connected." error, which the MailBee stand-in passes on.
        public const string cn_MailBee_Not_Connected = "not connected";
        public const string cn_Append_Failed_Message = "A message could not be added to the target folder. Abort the run, retry, or skip the message?";
        public const string cn_Select_Folder_Retry_Question = "The mail folder could not be opened. Try again?";
        public const string cn_Reconnect_Question = "The connection to the mail server was lost. Reconnect?";
        public const string cnFetchMail_Failed = "Could not fetch message ";
        public const string cnFetchMail_Error_End = " (skipped)";
        public const string cnFinish_Progress_Message = "Attachments saved";
        public const string cnFinish_Progress_Detail = "Messages written";
    }
}
