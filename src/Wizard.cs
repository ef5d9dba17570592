/*
 * Holds the state of the wizard form and its controls. The state covers boolean flags, integer
 * counters, handles to a Lotus Notes session and databases, a Chilkat IMAP client, Aspose Exchange
 * and EWS objects, PST and mbox writers, and worker threads, alongside the Windows Forms controls
 * that build its tabs, menus and dialogs. No field does any work by itself. Every field starts at
 * its language default (false, zero or null), except the two public lists, so any code that reads
 * a handle must allow for null until that handle has been assigned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Domino;
using BrightIdeasSoftware;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Nothing initialises these flags, so each one stays false until code assigns it. Code
        /// that reads them before any assignment always sees false.
        /// </summary>
        private bool isProcessing;
        private bool isCancelled;
        private bool isSourceLoaded;
        private bool isDestinationSet;
        private bool isExporting;
        private bool isPaused;
        private bool isCompleted;
        /// <summary>
        /// These counters start at zero. A percentage built from them needs a zero check on the
        /// divisor, because integer division by zero throws DivideByZeroException. For example, 50
        /// * 100 / 200 gives 25, but the same expression with a total of 0 throws.
        /// </summary>
        private int totalItemCount;
        private int processedItemCount;
        private bool isNsfSource;
        private bool isMsgSource;
        /// <summary>
        /// Arrays of Aspose contacts that stay null until assigned. Check them for null before
        /// reading Length or looping over them.
        /// </summary>
        private Aspose.Email.PersonalInfo.Contact[] sourceContacts;
        private Aspose.Email.PersonalInfo.Contact[] convertedContacts;
        /// <summary>
        /// Chilkat IMAP client, null until an instance is created and assigned.
        /// </summary>
        private Chilkat.Imap imapClient;
        /// <summary>
        /// Three separate string arrays, each null until assigned. The declarations do not make
        /// their lengths or orders match each other.
        /// </summary>
        private string[] sourceFiles;
        private string[] folderNames;
        private string[] messageIds;
        /// <summary>
        /// Aspose writer for the mboxrd variant of mbox, which quotes body lines that start with
        /// "From " by adding a leading "&gt;". It is declared next to a boolean, and the two must
        /// be kept in step by whoever assigns them.
        /// </summary>
        private MboxrdStorageWriter mboxWriter;
        private bool isMboxOpen;
        /// <summary>
        /// Public, so code outside the form can read or overwrite this value.
        /// </summary>
        public bool blSuccessAuth;
        /// <summary>
        /// A Thread object can be started only once. Calling Start on one that has already run
        /// throws ThreadStateException, so every new run needs a new Thread assigned here.
        /// </summary>
        private Thread conversionThread;
        private bool isTreeLoaded;
        private TreeNode selectedNode;
        private int folderCount;
        private bool isSingleFile;
        private int messageCount;
        private string currentFolderPath;
        private int successCount;
        private int failedCount;
        private int skippedCount;
        /// <summary>
        /// Aspose PST storage object. Like the mbox writer, it sits next to a boolean that must
        /// match whether an instance is held.
        /// </summary>
        private Aspose.Email.Storage.Pst.PersonalStorage personalStorage;
        private bool isPstOpen;
        /// <summary>
        /// Public flag, open to being set from outside the form.
        /// </summary>
        public bool blNsfURL;
        /// <summary>
        /// Domino COM session. In the Domino COM API a session must be initialised before it can
        /// hand out NotesDatabase objects, so the three database fields depend on it.
        /// </summary>
        private NotesSession notesSession;
        private NotesDatabase notesDatabase;
        private NotesDatabase sourceNotesDatabase;
        private NotesDatabase targetNotesDatabase;
        /// <summary>
        /// Plain strings that stay null until assigned. Code that builds a path or connection from
        /// them must handle null.
        /// </summary>
        private string notesPassword;
        private string notesServer;
        private string notesFilePath;
        /// <summary>
        /// Aspose Exchange mailbox and folder descriptions, both null until filled from a connected
        /// client.
        /// </summary>
        private Aspose.Email.Clients.Exchange.ExchangeMailboxInfo mailboxInfo;
        private Aspose.Email.Clients.Exchange.ExchangeFolderInfo exchangeFolderInfo;
        /// <summary>
        /// These two lists are the only fields initialised at declaration, so they are non-null
        /// from construction onward. Because they are public, other code can add to them, clear
        /// them or replace them.
        /// </summary>
        public List<string> ListSelectedPath = new List<string>();
        public List<string> ListSelectedTags = new List<string>();
        private int currentFileIndex;
        private int totalFileCount;
        /// <summary>
        /// Public, so outside code may set the source directory before or after the form is shown.
        /// </summary>
        public string strSourceDirectory;
        private bool isDirectorySource;
        /// <summary>
        /// Subject to the same one-start rule as the other Thread fields.
        /// </summary>
        private Thread loadThread;
        private string destinationPath;
        private Thread previewThread;
        private TreeNode rootNode;
        private bool isFilterApplied;
        private bool isDateFilter;
        private int attachmentCount;
        private bool isPreviewMode;
        private TreeNode currentNode;
        /// <summary>
        /// Public counter that starts at zero.
        /// </summary>
        public int iTotalCalendars;
        private bool includeContacts;
        private bool includeCalendars;
        private bool includeTasks;
        /// <summary>
        /// Two message representations: a MIME-style MailMessage and an Outlook MAPI message. Both
        /// are null until a message is loaded.
        /// </summary>
        private MailMessage currentMailMessage;
        private MapiMessage currentMapiMessage;
        private string currentFileName;
        private int currentPageIndex;
        /// <summary>
        /// Container that the Windows Forms designer pattern uses to hold non-visual components,
        /// such as image lists, so they are released when the form is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// From here on the fields are the form's controls, menus and dialogs. Generic names such
        /// as label1 or checkBox9 carry no meaning of their own; each control's role comes only
        /// from the code that sets it up.
        /// </summary>
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private System.IO.FileSystemWatcher fileSystemWatcher;
        private ToolStrip mainToolStrip;
        private ToolStripButton openToolStripButton;
        private ToolStripButton convertToolStripButton;
        private ToolStripButton stopToolStripButton;
        private ImageList treeImageList;
        private ImageList toolbarImageList;
        private ContextMenuStrip treeContextMenuStrip;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripMenuItem collapseAllToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem unselectAllToolStripMenuItem;
        private ContextMenuStrip listContextMenuStrip;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private SaveFileDialog saveFileDialog;
        /// <summary>
        /// A NotifyIcon stays in the notification area until it is hidden or disposed. Its context
        /// menu is the notifyContextMenuStrip declared next.
        /// </summary>
        private NotifyIcon notifyIcon;
        private ContextMenuStrip notifyContextMenuStrip;
        private ToolStripMenuItem showToolStripMenuItem;
        private ToolStripMenuItem hideToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private SplitContainer mainSplitContainer;
        private TreeView folderTreeView;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripStatusLabel itemCountStatusLabel;
        private LinkLabel websiteLinkLabel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ImageList fileImageList;
        private ImageList smallImageList;
        private ImageList largeImageList;
        private ToolStripSeparator toolStripSeparator3;
        private FolderBrowserDialog folderBrowserDialog;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem exitMenuToolStripMenuItem;
        private PictureBox logoPictureBox;
        private ToolStripButton helpToolStripButton;
        /// <summary>
        /// Members of a BackgroundWorker run DoWork on a thread-pool thread. ProgressChanged and
        /// RunWorkerCompleted are raised on the thread that called RunWorkerAsync, so handlers can
        /// touch controls only when that caller is the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker loadBackgroundWorker;
        private OpenFileDialog openFileDialog;
        private ImageList listImageList;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        /// <summary>
        /// Each TabPage field below is one page of this TabControl.
        /// </summary>
        private TabControl wizardTabControl;
        private TabPage sourceTabPage;
        private ListView sourceListView;
        private System.ComponentModel.BackgroundWorker convertBackgroundWorker;
        private FolderBrowserDialog destinationFolderBrowserDialog;
        private OpenFileDialog sourceOpenFileDialog;
        private SaveFileDialog destinationSaveFileDialog;
        private System.ComponentModel.BackgroundWorker exportBackgroundWorker;
        private Label label1;
        private LinkLabel linkLabel1;
        private Label label2;
        private LinkLabel linkLabel2;
        private Label label3;
        private LinkLabel linkLabel3;
        private Label label4;
        private Label label5;
        private Label label6;
        private ToolStripMenuItem optionsToolStripMenuItem;
        /// <summary>
        /// ObjectListView displays model objects through OLVColumn definitions like the two that
        /// follow. Each column finds its value through an aspect name or getter rather than through
        /// ListViewItem text.
        /// </summary>
        private ObjectListView fileObjectListView;
        private HeaderFormatStyle headerFormatStyle;
        private OLVColumn fileNameColumn;
        private OLVColumn filePathColumn;
        private TabPage loginTabPage;
        private Label label7;
        private Label label8;
        private GroupBox serverGroupBox;
        private TextBox serverTextBox;
        private Label label9;
        private TextBox portTextBox;
        private Label label10;
        private GroupBox credentialsGroupBox;
        private Label label11;
        private TextBox userNameTextBox;
        private Label label12;
        private TextBox passwordTextBox;
        private Label label13;
        private Label label14;
        private GroupBox nsfGroupBox;
        private TextBox nsfPathTextBox;
        private Label label15;
        private Label label16;
        private Button browseButton;
        private Button nextButton;
        private Button backButton;
        private Label label17;
        private Button cancelButton;
        private TabPage destinationTabPage;
        private Label label18;
        private TextBox destinationTextBox;
        private Label label19;
        private TextBox fileNameTextBox;
        private Label label20;
        private Label label21;
        private TextBox textBox1;
        private Label label22;
        private TextBox textBox2;
        private Button destinationBrowseButton;
        private Label label23;
        private Label label24;
        private Label label25;
        private ComboBox formatComboBox;
        private ComboBox namingComboBox;
        private TextBox textBox3;
        private Label label26;
        private GroupBox progressGroupBox;
        private ProgressBar progressBar;
        private Label label27;
        private Label label28;
        private Label label29;
        private PictureBox progressPictureBox;
        private Label label30;
        private Label label31;
        private Button convertButton;
        private Label label32;
        private ObjectListView folderObjectListView;
        private OLVColumn folderNameColumn;
        private OLVColumn folderCountColumn;
        private ImageList folderImageList;
        private GroupBox statusGroupBox;
        private Button stopButton;
        private Label label33;
        private ProgressBar overallProgressBar;
        private ImageList stateImageList;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private Label label34;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private Label label35;
        private Label label36;
        private TabPage mappingTabPage;
        private DataGridViewTextBoxColumn sourceColumn;
        private DataGridViewTextBoxColumn targetColumn;
        private DataGridViewButtonColumn mapButtonColumn;
        private ContextMenuStrip gridContextMenuStrip;
        private Panel mappingPanel;
        private GroupBox mappingGroupBox;
        /// <summary>
        /// The button column raises CellContentClick on the grid when one of its buttons is
        /// pressed. The handler must check the column index to tell a button click apart from a
        /// click on the text columns.
        /// </summary>
        private DataGridView mappingDataGridView;
        private Panel buttonPanel;
        private Button addButton;
        private Button removeButton;
        private ComboBox comboBox1;
        private CheckBox checkBox5;
        private Label label37;
        private CheckBox checkBox6;
        private TabPage filesTabPage;
        private Label label38;
        private Label label39;
        private TextBox folderPathTextBox;
        private Button folderBrowseButton;
        private CheckBox checkBox7;
        private ListView filesListView;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private Button addFilesButton;
        private Button removeFilesButton;
        private OpenFileDialog filesOpenFileDialog;
        private CheckBox checkBox8;
        private TabPage accountTabPage;
        private Button signInButton;
        private Button button1;
        private GroupBox accountGroupBox;
        private Label label40;
        private TextBox accountUserTextBox;
        private Label label41;
        private TextBox accountPasswordTextBox;
        private Label label42;
        private Label label43;
        private PictureBox accountPictureBox;
        private TabPage filterTabPage;
        private Panel filterPanel;
        private Label label44;
        private CheckBox checkBox9;
        private Label label45;
        private TextBox textBox4;
        private CheckBox checkBox10;
        private TextBox textBox5;
        private DateTimePicker startDateTimePicker;
        private TextBox textBox6;
        private DateTimePicker endDateTimePicker;
        private CheckBox checkBox11;
        private CheckBox checkBox12;
        private CheckBox checkBox13;
        private Label label46;
        private CheckBox checkBox14;
        private CheckBox checkBox15;
        private GroupBox smtpGroupBox;
        private Label label47;
        private TextBox textBox7;
        private Label label48;
        private TextBox textBox8;
        private Label label49;
        private Label label50;
        private CheckBox checkBox16;
        private TextBox textBox9;
        private CheckBox checkBox17;
        private Label label51;
        private TextBox textBox10;
        private CheckBox checkBox18;
        private CheckBox checkBox19;
        private CheckBox checkBox20;
        private CheckBox checkBox21;
        private CheckBox checkBox22;
        private CheckBox checkBox23;
        private CheckBox checkBox24;
        private CheckBox checkBox25;
        private CheckBox checkBox26;
        private CheckBox checkBox27;
        private CheckBox checkBox28;
        private CheckBox checkBox29;
        private TextBox textBox11;
        private CheckBox checkBox30;
        private CheckBox checkBox31;
        private Label label52;
        private ToolStripMenuItem registerToolStripMenuItem;
        /// <summary>
        /// Aspose EWS client interface, null until a connection is created. Implementations are
        /// disposable, so each instance must be released when replaced.
        /// </summary>
        private Aspose.Email.Clients.Exchange.WebService.IEWSClient ewsClient;
        /// <summary>
        /// Because it is static, one callback is shared by every Wizard instance and persists for
        /// the life of the process. A RemoteCertificateValidationCallback receives the sender,
        /// certificate, chain and SslPolicyErrors, and its bool result decides whether the TLS
        /// connection proceeds.
        /// </summary>
        private static System.Net.Security.RemoteCertificateValidationCallback certificateValidationCallback;
    }
}
