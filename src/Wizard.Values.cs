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
        string c2d400f02123b5338a479172da10dad92 = string.Empty;
        bool c4aafe5963428d08f856ebc3e976b75a1 = false;
        string c7e2ccd5c62b7f22d5a577c3d9094f800 = string.Empty;
        bool c88cfa1be2340b101f20bbef25712f4ad = false;
        bool cb7aa593795f0690910229fbc59d6557c = false;
        List<string> cbUsers = new List<string>();
        bool cbc2c17b77fd740e34b03f62dacae3d83 = false;
        bool cbccc2ffd967400f260589b8228529326 = false;
        string cf7d661b6ede5e6211eaf50e8d1fa1cdc = string.Empty;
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
        List<string> c2dba500905b518c5b0be3c0862706b68 = new List<string>();
        Domino.NotesDatabase c4865dc9da82cde4cf769337b04ccedb9;
        string c596b0d159c0219d1a8007849845e9061 = string.Empty;
        string c71b5f8004f3923848abe10c143e78320 = string.Empty;
        bool c9324e08134b3a25eee66361d2e13d15f = false;
        string ca839a69f7cf3da3559747d7a977faf89 = string.Empty;
        bool ce4570f2bde578fce1b2e67a862dede1a = false;
        bool ce72c6ebc6d26bfc97c9b34c36be03481 = false;
        string cec1ffa9a86cfa266ef2dd0090bd3819b = string.Empty;
        bool cf00e66d0aab363399505bb1a0b4664f9 = false;
        int cf295b0e7910a69e83e87b09e53dbd173 = 0;
        int cfb83e87dec28e03437260f2ff64fe251 = 0;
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
        string c045b9010106071e3052506d73c4f15e0;
        bool c0fe9c554ee70f4c113a72164e3fb96af = false;
        string c3f3130de8bee91a0147df6e04e7cfa45;
        int c65e7556ab1dc57714b79eea07cc05f65 = 0;
        string[] calendaritem = null;
        string cd390ff1dfc18d69b4cead2f2a96a2cce;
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
        int usingostrobridge = 0;

        Aspose.Email.PersonalInfo.Contact[] DestinationMailIdPassword { get => MailBoxes; set => MailBoxes = value; }
        Aspose.Email.PersonalInfo.Contact[] DestinationMailboxes { get => globaladdressBook; set => globaladdressBook = value; }
        string appTitle { get => strProductName; set => strProductName = value; }
        bool boolSingleFile { get => isSingleFile; set => isSingleFile = value; }
        string ca7693c293d52b43abbb7ae983cd7d463 { get => clientName; set => clientName = value; }
        int cfd5b4aab42666bbfd63e47834d3a64a3 { get => namingOptionIndex; set => namingOptionIndex = value; }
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
        string IMAPServer_dest { get => c3f3130de8bee91a0147df6e04e7cfa45; set => c3f3130de8bee91a0147df6e04e7cfa45 = value; }
        bool IsDemoVersion { get => isTrialVersion; set => isTrialVersion = value; }
        bool IsFlagError { get => bk_AutoSave_Pause; set => bk_AutoSave_Pause = value; }
        bool bool_StopConversion { get => bk_AutoSave_Pause; set => bk_AutoSave_Pause = value; }
        List<string> ListCIC_Folders { get => strSelectedUSERSaveMultiple; set => strSelectedUSERSaveMultiple = value; }
        List<string> ListUserCriteria { get => strSmtpUSEREmail; set => strSmtpUSEREmail = value; }
        string MBOX_Path { get => strFileName_to_check; set => strFileName_to_check = value; }
        string Msg_AppName { get => strProductName; set => strProductName = value; }
        Domino.NotesDatabase Note_DominoViewEntry { get => c4865dc9da82cde4cf769337b04ccedb9; set => c4865dc9da82cde4cf769337b04ccedb9 = value; }
        Domino.NotesDatabase Note_DominoViewNotesDocument { get => targetNotesDatabase; set => targetNotesDatabase = value; }
        Domino.NotesSession ObjNotesSession { get => notesSession; set => notesSession = value; }
        Aspose.Email.Storage.Pst.PersonalStorage ObjTarget_PST { get => personalStorage; set => personalStorage = value; }
        int TYPE_OFFICE365 { get => providerIndex; set => providerIndex = value; }
        int TYPE_TARGET_SERVER { get => SelectedSource; set => SelectedSource = value; }
        bool bCreateOne20KB { get => isTrialVersion; set => isTrialVersion = value; }
        bool bDotSeparator { get => c0fe9c554ee70f4c113a72164e3fb96af; set => c0fe9c554ee70f4c113a72164e3fb96af = value; }
        bool bSourceTypeSelected { get => mailtypechosen; set => mailtypechosen = value; }
        bool bSpecialCharactersChange { get => c0fe9c554ee70f4c113a72164e3fb96af; set => c0fe9c554ee70f4c113a72164e3fb96af = value; }
        Aspose.Email.Clients.Exchange.ExchangeFolderInfo c0504238b357cb29a72f17e6a9ee4c605 { get => exchangeFolderInfo; set => exchangeFolderInfo = value; }
        Aspose.Email.Storage.Pst.PersonalStorage c2e389a63765b71bb706ce405fde6dabf { get => personalStorage; set => personalStorage = value; }
        string c3e519e1cfb27c38369675cb93f796683 { get => emailusername; set => emailusername = value; }
        Domino.NotesDatabase c4d29ee153cb150f51b0eb74f53027f6e { get => targetNotesDatabase; set => targetNotesDatabase = value; }
        Aspose.Email.Clients.Exchange.ExchangeMailboxInfo c5cd3c8c946ac74e20ea3989308a2a53d { get => MailboxInfo; set => MailboxInfo = value; }
        Domino.NotesSession c645fd1d7799fffdb72ce850eee072ce5 { get => notesSession; set => notesSession = value; }
        string cdb4201e4b5f8066b5152548c4841d363 { get => strProductName; set => strProductName = value; }
        string cdce41fa6748da4ea557b1d785873f156 { get => strLogDirectory; set => strLogDirectory = value; }
        string cnWizardAppName { get => strProductName; set => strProductName = value; }
        Aspose.Email.Clients.Exchange.ExchangeMailboxInfo exchangeMailboxInfo_Impersonate { get => MailboxInfo; set => MailboxInfo = value; }
        int iDestinationType { get => SelectedSource; set => SelectedSource = value; }
        int iImapWriteApi { get => cfb83e87dec28e03437260f2ff64fe251; set => cfb83e87dec28e03437260f2ff64fe251 = value; }
        int intPort { get => port; set => port = value; }
        int intSourceClientType { get => usingostrobridge; set => usingostrobridge = value; }
        int intTargetClientType { get => cfb83e87dec28e03437260f2ff64fe251; set => cfb83e87dec28e03437260f2ff64fe251 = value; }
        int intTargetPort { get => c65e7556ab1dc57714b79eea07cc05f65; set => c65e7556ab1dc57714b79eea07cc05f65 = value; }
        int languageIndex { get => cf295b0e7910a69e83e87b09e53dbd173; set => cf295b0e7910a69e83e87b09e53dbd173 = value; }
        Aspose.Email.Storage.Mbox.MboxrdStorageWriter mbox_writer_single_MBOX { get => mboxWriter; set => mboxWriter = value; }
        Domino.NotesDatabase ndbt_Notes_Destination { get => targetNotesDatabase; set => targetNotesDatabase = value; }
        Domino.NotesSession notesSession_Destination { get => notesSession; set => notesSession = value; }
        Aspose.Email.Clients.Exchange.ExchangeFolderInfo objExchangeRootFolder { get => exchangeFolderInfo; set => exchangeFolderInfo = value; }
        Aspose.Email.Storage.Mbox.MboxrdStorageWriter objMStorageWriter { get => mboxWriter; set => mboxWriter = value; }
        Aspose.Email.Storage.Pst.PersonalStorage objPSTStorageWriter { get => personalStorage; set => personalStorage = value; }
        int portIMAP_dest { get => c65e7556ab1dc57714b79eea07cc05f65; set => c65e7556ab1dc57714b79eea07cc05f65 = value; }
        int portMDaemon_IMAP { get => port; set => port = value; }
        string strCurrentFolderStatus { get => strCurrentViewList; set => strCurrentViewList = value; }
        string strEmailAll_CIC { get => cd390ff1dfc18d69b4cead2f2a96a2cce; set => cd390ff1dfc18d69b4cead2f2a96a2cce = value; }
        string strExchangeRootFolder { get => c596b0d159c0219d1a8007849845e9061; set => c596b0d159c0219d1a8007849845e9061 = value; }
        string strFileName { get => emailusername; set => emailusername = value; }
        string strHost { get => imapserveraddr; set => imapserveraddr = value; }
        string strMDaemonPassword { get => emailpass; set => emailpass = value; }
        string strMDaemonServer { get => imapaddrFull; set => imapaddrFull = value; }
        string strMDaemonUserName { get => emailusername; set => emailusername = value; }
        string strPassword_dest { get => c045b9010106071e3052506d73c4f15e0; set => c045b9010106071e3052506d73c4f15e0 = value; }
        string strProxyPort { get => proxyport; set => proxyport = value; }
        string strSocksHost { get => proxyhost; set => proxyhost = value; }
        string strTargetHost { get => c3f3130de8bee91a0147df6e04e7cfa45; set => c3f3130de8bee91a0147df6e04e7cfa45 = value; }
        string strTemplateName { get => c71b5f8004f3923848abe10c143e78320; set => c71b5f8004f3923848abe10c143e78320 = value; }
        string strUserName_dest { get => cd390ff1dfc18d69b4cead2f2a96a2cce; set => cd390ff1dfc18d69b4cead2f2a96a2cce = value; }
        string tempEmailAll_ICM_DB_Path { get => c045b9010106071e3052506d73c4f15e0; set => c045b9010106071e3052506d73c4f15e0 = value; }
        int MailboxType { get => usingostrobridge; set => usingostrobridge = value; }
        string ProxyName { get => proxyhost; set => proxyhost = value; }
        string ProxyPort { get => proxyport; set => proxyport = value; }
        string UserName { get => strAccount; set => strAccount = value; }
        bool boolCancel { get => stopit; set => stopit = value; }
        int c32fb081b6cac7ab0629129dabbe511df { get => SelectedSource; set => SelectedSource = value; }
        System.Threading.Thread c854c4f0c7032f9818192b2a2163f6caa { get => t1; set => t1 = value; }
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
        string prixyport { get => proxyport; set => proxyport = value; }
        string prixyserver { get => proxyhost; set => proxyhost = value; }
        string strServerAddress { get => imapserveraddr; set => imapserveraddr = value; }
        string strUserName { get => emailusername; set => emailusername = value; }
        string username { get => emailusername; set => emailusername = value; }
    }
}
