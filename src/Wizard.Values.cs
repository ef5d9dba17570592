using System.Collections.Generic;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard
    {
        /// <summary>The chosen provider's code; the files name it after their own role.</summary>
        int providerIndex;
        string providerName = string.Empty;
        string serverAlias = string.Empty;
        int port;

        // Unregistered: the full-version options stay hidden.
        bool isFullVersion = false;
        bool editionAllowsOptions = false;

        bool isEditionBuild => ClientMode;
        string editionName => clientName;

        bool EmailAccountValidated = false;
        List<string> ListOfMainNode = new List<string>();
        bool blAuthenticated = false;
        bool blManualSelection = false;
        bool boolOutlook = false;
        bool bool_additem = false;
        bool c118f6a22ae4f91495b428b19c14ee7f4 = false;
        bool c19267436a09219947db4e8a4941d94a6 = false;
        string strCompanyReference = string.Empty;
        bool c4aafe5963428d08f856ebc3e976b75a1 = false;
        string strCustomLinkTarget = string.Empty;
        bool c88cfa1be2340b101f20bbef25712f4ad = false;
        bool cb7aa593795f0690910229fbc59d6557c = false;
        List<string> cbUsers = new List<string>();
        bool cbc2c17b77fd740e34b03f62dacae3d83 = false;
        bool cbccc2ffd967400f260589b8228529326 = false;
        string strCustomFileNamePrefix = string.Empty;
        int iVolumeAction = 0;
        bool isLiteEdition = false;
        bool isRunning = false;
        bool isTrialVersion = true;
        List<string> lstDestinationAccounts = new List<string>();
        List<string> lstDestinationFolders = new List<string>();
        string m_oDropDownTarget = string.Empty;
        int namingOptionIndex = 0;
        string node = null;
        List<string> nodes = new List<string>();
        int optionMode = 0;
        string outlookFolderName = string.Empty;
        string path = null;
        List<string> path1 = new List<string>();
        string sHostName = string.Empty;
        string sMailBoxToBackup = string.Empty;
        string strConversionTime = string.Empty;
        string strDestinationFolder = string.Empty;
        string strLogDirectory = Application.StartupPath;
        string strParentnode = null;
        string strSourcePath = null;
        string strSourceType = string.Empty;
        List<string> ListEmailAllICM_Files = new List<string>();
        List<string> ListEmailAll_CIC = new List<string>();
        string appFolder = Application.StartupPath;
        bool bk_AutoSave_Pause = false;
        List<string> lstExtractedAddresses = new List<string>();
        Domino.NotesDatabase Note_DominoViewEntry;
        string strExchangeRootFolder = string.Empty;
        string strTemplateName = string.Empty;
        bool bConversionWording = false;
        string strClientProductName = string.Empty;
        bool bPerSubfolderMode = false;
        bool bClientMode = false;
        string strTargetFilePath = string.Empty;
        bool bShowFollowUpMessage = false;
        int languageIndex = 0;
        int intTargetClientType = 0;
        List<string> pub_StructureFileNames = new List<string>();
        List<string> pub_StructureFilePasswords = new List<string>();
        string strCurrentViewList = string.Empty;
        string strFileName_to_check;
        string strPassword;
        List<string> strSelectedUSERSaveMultiple = new List<string>();
        List<string> strSmtpUSEREmail = new List<string>();
        Aspose.Email.PersonalInfo.Contact[] MailBoxes = null;
        int autguessused = 0;
        string btin_addition = string.Empty;
        string strPassword_dest;
        bool bDotSeparator = false;
        string strTargetHost;
        int intTargetPort = 0;
        string[] calendaritem = null;
        string strUserName_dest;
        string[] contactsitem = null;
        string domainvar;
        string emailaddr = string.Empty;
        string emailpass;
        string emailusername;
        string exchangeaddrFull;
        string exchangeprod_index = string.Empty;
        bool guessfromexchange = false;
        string imapaddrFull;
        string imaphost = string.Empty;
        string imapserveraddr;
        bool mailtypechosen = false;
        string o365host;
        string proxyhost;
        string proxyport = null;
        TreeNode root1 = null;
        int sslCheckedOnce = 0;
        bool stopit = false;
        string strAccount = string.Empty;
        string[] tasksitem = null;
        int intSourceClientType = 0;

        Aspose.Email.PersonalInfo.Contact[] DestinationMailIdPassword { get => MailBoxes; set => MailBoxes = value; }
        Aspose.Email.PersonalInfo.Contact[] DestinationMailboxes { get => globaladdressBook; set => globaladdressBook = value; }
        string appTitle { get => strProductName; set => strProductName = value; }
        bool boolSingleFile { get => isSingleFile; set => isSingleFile = value; }
        int iAccountAction { get => providerIndex; set => providerIndex = value; }
        int iDestinationAccountAction { get => SelectedSource; set => SelectedSource = value; }
        int iProductId { get => providerIndex; set => providerIndex = value; }
        bool isPartnerBuild { get => ClientMode; set => ClientMode = value; }
        int m_iConvertAs { get => SelectedSource; set => SelectedSource = value; }
        string partnerName { get => clientName; set => clientName = value; }
        int productType { get => providerIndex; set => providerIndex = value; }
        int selectedSource { get => SelectedSource; set => SelectedSource = value; }
        string statusText { get => m_oDropDownTarget; set => m_oDropDownTarget = value; }
        string strMessageBoxCaption { get => strProductName; set => strProductName = value; }
        string strMessageCaption { get => strProductName; set => strProductName = value; }
        string IMAPServer_dest { get => strTargetHost; set => strTargetHost = value; }
        bool IsDemoVersion { get => isTrialVersion; set => isTrialVersion = value; }
        bool IsFlagError { get => bk_AutoSave_Pause; set => bk_AutoSave_Pause = value; }
        bool bool_StopConversion { get => bk_AutoSave_Pause; set => bk_AutoSave_Pause = value; }
        List<string> ListCIC_Folders { get => strSelectedUSERSaveMultiple; set => strSelectedUSERSaveMultiple = value; }
        List<string> ListUserCriteria { get => strSmtpUSEREmail; set => strSmtpUSEREmail = value; }
        string MBOX_Path { get => strFileName_to_check; set => strFileName_to_check = value; }
        string Msg_AppName { get => strProductName; set => strProductName = value; }
        Domino.NotesDatabase Note_DominoViewNotesDocument { get => targetNotesDatabase; set => targetNotesDatabase = value; }
        Domino.NotesSession ObjNotesSession { get => notesSession; set => notesSession = value; }
        Aspose.Email.Storage.Pst.PersonalStorage ObjTarget_PST { get => personalStorage; set => personalStorage = value; }
        int TYPE_OFFICE365 { get => providerIndex; set => providerIndex = value; }
        int TYPE_TARGET_SERVER { get => SelectedSource; set => SelectedSource = value; }
        bool bCreateOne20KB { get => isTrialVersion; set => isTrialVersion = value; }
        bool bSourceTypeSelected { get => mailtypechosen; set => mailtypechosen = value; }
        bool bSpecialCharactersChange { get => bDotSeparator; set => bDotSeparator = value; }
        string cnWizardAppName { get => strProductName; set => strProductName = value; }
        Aspose.Email.Clients.Exchange.ExchangeMailboxInfo exchangeMailboxInfo_Impersonate { get => MailboxInfo; set => MailboxInfo = value; }
        int iDestinationType { get => SelectedSource; set => SelectedSource = value; }
        int iImapWriteApi { get => intTargetClientType; set => intTargetClientType = value; }
        int intPort { get => port; set => port = value; }
        Aspose.Email.Storage.Mbox.MboxrdStorageWriter mbox_writer_single_MBOX { get => mboxWriter; set => mboxWriter = value; }
        Domino.NotesDatabase ndbt_Notes_Destination { get => targetNotesDatabase; set => targetNotesDatabase = value; }
        Domino.NotesSession notesSession_Destination { get => notesSession; set => notesSession = value; }
        Aspose.Email.Clients.Exchange.ExchangeFolderInfo objExchangeRootFolder { get => exchangeFolderInfo; set => exchangeFolderInfo = value; }
        Aspose.Email.Storage.Mbox.MboxrdStorageWriter objMStorageWriter { get => mboxWriter; set => mboxWriter = value; }
        Aspose.Email.Storage.Pst.PersonalStorage objPSTStorageWriter { get => personalStorage; set => personalStorage = value; }
        int portIMAP_dest { get => intTargetPort; set => intTargetPort = value; }
        int portMDaemon_IMAP { get => port; set => port = value; }
        string strCurrentFolderStatus { get => strCurrentViewList; set => strCurrentViewList = value; }
        string strEmailAll_CIC { get => strUserName_dest; set => strUserName_dest = value; }
        string strFileName { get => emailusername; set => emailusername = value; }
        string strHost { get => imapserveraddr; set => imapserveraddr = value; }
        string strMDaemonPassword { get => emailpass; set => emailpass = value; }
        string strMDaemonServer { get => imapaddrFull; set => imapaddrFull = value; }
        string strMDaemonUserName { get => emailusername; set => emailusername = value; }
        string strProxyPort { get => proxyport; set => proxyport = value; }
        string strSocksHost { get => proxyhost; set => proxyhost = value; }
        string tempEmailAll_ICM_DB_Path { get => strPassword_dest; set => strPassword_dest = value; }
        int MailboxType { get => intSourceClientType; set => intSourceClientType = value; }
        string ProxyName { get => proxyhost; set => proxyhost = value; }
        string ProxyPort { get => proxyport; set => proxyport = value; }
        string UserName { get => strAccount; set => strAccount = value; }
        bool boolCancel { get => stopit; set => stopit = value; }
        string caption { get => strProductName; set => strProductName = value; }
        TreeNode currentnode { get => root1; set => root1 = value; }
        string domain { get => domainvar; set => domainvar = value; }
        string ewsserver { get => exchangeaddrFull; set => exchangeaddrFull = value; }
        string ewsserver2007 { get => o365host; set => o365host = value; }
        List<string> ewsusers { get => cbUsers; set => cbUsers = value; }
        int iMailBoxType { get => providerIndex; set => providerIndex = value; }
        int iServerPort { get => port; set => port = value; }
        Chilkat.Imap imap { get => imapClient; set => imapClient = value; }
        int imapport { get => port; set => port = value; }
        string imapserver { get => imapaddrFull; set => imapaddrFull = value; }
        string mailserver { get => imapserveraddr; set => imapserveraddr = value; }
        int mailtype { get => providerIndex; set => providerIndex = value; }
        string mailtypename { get => strSourceType; set => strSourceType = value; }
        string maincaption { get => strProductName; set => strProductName = value; }
        int pass_index { get => providerIndex; set => providerIndex = value; }
        string password { get => emailpass; set => emailpass = value; }
        string strServerAddress { get => imapserveraddr; set => imapserveraddr = value; }
        string strUserName { get => emailusername; set => emailusername = value; }
        string username { get => emailusername; set => emailusername = value; }
    }
}
