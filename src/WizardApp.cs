/*
 * Builds the main wizard window. The constructor reads an install folder from a registry key under
 * HKEY_CLASSES_ROOT and loads product and function icons from files below that folder into two
 * image lists. It then fills two ObjectListView lists with items whose names come from
 * StringTable. Edition flags choose the title, subtitle and description labels, and one radio
 * button and one check box decide which tabs start enabled. The install path must be known before
 * the icons load, and InitializeComponent must run before any control is touched, so the
 * constructor's steps cannot be reordered. Failures while reading the registry or loading an icon
 * are swallowed, so a missing key or icon file does not stop construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;

using Aspose.Email.Mapi;

using BrightIdeasSoftware;

using Image = System.Drawing.Image;
using Color = System.Drawing.Color;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Field initializers run before the constructor body, so clientName and strProductName already
        /// hold their StringTable values when the constructor compares them.
        /// </summary>
        string clientName = StringTable.Get(57721);
        string strProductName = StringTable.Get(57744);

        /// <summary>
        /// The constructor reads this only for a client-mode client outside the seven named ones.
        /// The list row at this index is selected, and the same number is passed as the column
        /// index to the column-click handler.
        /// </summary>
        int selectedProductIndex = 5;

        string strVersionText = StringTable.Get(57791);
        string strPublisherText = StringTable.Get(57802);
        string strTitleText = StringTable.Get(57837);
        string strInfoText = StringTable.Get(57932);

        int ToolTipTimer = 1;

        List<string> templatenames = new List<string>();
        List<string> notesservers = new List<string>();

        string enableupdates = string.Empty;
        string BackupOption = string.Empty;
        string strlogin = string.Empty;

        List<string> imapfolders = new List<string>();
        List<string> TmpImapFields = new List<string>();
        List<string> TmpNotesFields = new List<string>();
        List<string> haitemtypes = new List<string>();
        List<string> Checkedrelevant = new List<string>();
        List<string> templateitemscolumns = new List<string>();

        string strpassword = string.Empty;
        string strServerName = string.Empty;

        int RegistryPosition = -1;

        List<string> distfldnames = new List<string>();

        string strCHNMachineName = string.Empty;
        string strCHNClientName = string.Empty;
        string ClientFTPServerPath = string.Empty;
        string Function = string.Empty;

        int NotesTimeout = 993;
        string strNotesEmailFieldType = "mail";

        string NotesPath = string.Empty;
        string strNotesApp = string.Empty;
        string strDB2_Dest = string.Empty;
        string fullfilepath = string.Empty;
        string HA_Client = string.Empty;

        int imaptimeout = 993;

        string HA_Server = string.Empty;
        string HA_Path = string.Empty;
        string strInstallPath = string.Empty;
        string HA_HistoryServer = string.Empty;
        string strMboxSearchFieldName = string.Empty;
        string strMboxSearchFieldValue = string.Empty;

        List<FolderInfoClass> Subfolds_relist = new List<FolderInfoClass>();
        List<MapiTask> taskitems = new List<MapiTask>();

        string relatedcaseToOpen = string.Empty;

        public ArrayList srcMboxFiles = new ArrayList();

        string strOldMailSelectDrive = string.Empty;
        string strBat1_1 = string.Empty;
        string strBat1_2 = string.Empty;
        string strBat1_3 = string.Empty;
        string strBat1_4 = string.Empty;
        string strTeamViewerPath = string.Empty;
        string strDropFTPPath = string.Empty;

        bool RestartDomino = true;
        bool showProducts = true;

        string strOldMailPath = string.Empty;
        string strOldMailExePath = string.Empty;
        string strRegistryKeyPath = string.Empty;
        string strBackOfficePath = string.Empty;

        int BackgroundColour = 1;

        string strLeftScreenMachineName = string.Empty;
        string HACopyCounterForBackup = string.Empty;

        List<string> recalencategories = new List<string>();

        int LeftMappingItems_Position = -1;

        List<string> selectedFolders = new List<string>();
        List<int> selectedIndexes = new List<int>();
        List<MapiAttachment> attachmentsList = new List<MapiAttachment>();

        /// <summary>
        /// The constructor sets this back to -1 before filling the product list and again before
        /// filling the function list.
        /// </summary>
        int imageGetterIndex = -1;

        public Wizard()
        {
            // In client mode the key name is built from the clientName string, otherwise from a fixed
            // table entry. The text goes to UTF-8 bytes, through GetBytes with 10, and back to a
            // string.
            string registryKeySource = string.Empty;
            if (ClientMode)
                registryKeySource = clientName;
            else
                registryKeySource = StringTable.Get(19192);

            byte[] sourceBytes = Encoding.UTF8.GetBytes(registryKeySource);
            byte[] keyBytes = GetBytes(sourceBytes, 10);
            strRegistryKeyPath = Encoding.UTF8.GetString(keyBytes);

            try
            {
                // OpenSubKey returns null when the key does not exist. strInstallPath then stays
                // empty, and the icon paths below become relative to the current working
                // directory.
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(strRegistryKeyPath);
                if (key != null)
                {
                    try
                    {
                        object value = key.GetValue(StringTable.Get(19221));
                        // An empty value is treated like a missing one, so strInstallPath keeps
                        // its empty default.
                        if (value != null && value.ToString() != "")
                            strInstallPath = value.ToString();
                    }
                    catch
                    {
                    }
                    key.Close();
                }
            }
            catch
            {
            }

            // The suffix is appended after the lookup whatever its outcome, so a failed lookup
            // leaves a path that is just the suffix.
            if (ClientMode && strProductName == StringTable.Get(19283))
                strInstallPath += StringTable.Get(19536);

            // The designer code creates the controls, so every step below that uses a control
            // depends on this call coming first.
            InitializeComponent();

            try
            {
                int[] productImageIds;
                // Three client names each get a three-icon list, and every other case gets the
                // full list. Some ids repeat, so the same file can be loaded more than once, each
                // copy taking its own image-list entry.
                if (ClientMode && clientName == StringTable.Get(2011))
                {
                    productImageIds = new int[] { 57939, 57966, 57985 };
                }
                else if (ClientMode && clientName == StringTable.Get(1900))
                {
                    productImageIds = new int[] { 58018, 58041, 58070 };
                }
                else if (ClientMode && clientName == StringTable.Get(1974))
                {
                    productImageIds = new int[] { 58107, 58041, 58070 };
                }
                else
                {
                    productImageIds = new int[]
                    {
                        58134, 58153, 58176, 58205, 58224, 58041, 58249, 58018, 58272, 58107,
                        58297, 58316, 58337, 58358, 58373, 58394, 58417, 58438, 58463, 58486,
                        58507, 58524, 58545, 58560, 58579, 58596, 58625, 58662, 58677, 58692,
                        58709, 58730, 58747, 58768, 58793, 58820, 58847, 58876, 58907, 58924,
                        58941, 58070, 58966, 58966, 58989, 59016, 59033, 59050, 59069, 59084,
                        59115, 59138, 59159, 59188, 59215, 59230, 59253, 59282, 59297, 58337,
                        58337, 59318, 59343, 59368, 59391, 59414, 59435, 59458, 59487, 59487,
                        59518, 59543, 59578, 59599, 58249, 58070, 57939, 57985, 59620, 57966,
                        58417, 58417, 59637, 59652, 59673, 59700, 58316, 58316, 58316, 58316,
                        58316
                    };
                }

                List<string> productImages = new List<string>();
                foreach (int imageId in productImageIds)
                    productImages.Add(StringTable.Get(imageId));

                try
                {
                    imageListProducts.TransparentColor = Color.Transparent;
                    // Each file is loaded in its own try. A missing or unreadable file is skipped,
                    // and every later image moves down one index. For example, if the second file
                    // fails, the third file's image ends up at index 1.
                    for (int index = 0; index < productImages.Count; index++)
                    {
                        try
                        {
                            // Path is install path, then a fixed folder string, then the file
                            // name. No separator is inserted here, so the joined parts must
                            // already contain them.
                            Image image = Image.FromFile(strInstallPath + StringTable.Get(59723) + productImages[index]);
                            imageListProducts.Images.Add(image);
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
            catch
            {
            }

            try
            {
                // Function icon ids. As with the product icons, repeated ids load the same file
                // twice.
                int[] functionImageIds = new int[]
                {
                    59744, 59759, 59774, 59774, 59789, 59806, 59821, 59838, 59853, 59868,
                    59883, 59898, 59941, 59956, 59599, 59987, 60018, 60033, 58134, 58249,
                    58205, 58176, 59774, 60084, 58041, 58070, 58070, 58153, 58941, 58272,
                    59543, 58417
                };

                List<string> functionImages = new List<string>();
                foreach (int imageId in functionImageIds)
                    functionImages.Add(StringTable.Get(imageId));

                try
                {
                    imageListFunctions.TransparentColor = Color.Transparent;
                    for (int index = 0; index < functionImages.Count; index++)
                    {
                        try
                        {
                            // Built the same way as the product icon path, but with a different
                            // folder string.
                            Image image = Image.FromFile(strInstallPath + StringTable.Get(60133) + functionImages[index]);
                            imageListFunctions.Images.Add(image);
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
            catch
            {
            }

            // The three columns are added in this order, which sets their left-to-right display
            // order.
            dataGridViewFields.Columns.AddRange(new DataGridViewColumn[] { columnFieldName, columnFieldType, columnFieldValue });

            // These pages are removed before the tab-enabling code below, so the TabPages indexes
            // used there count only the remaining pages.
            tabControlMain.TabPages.Remove(tabPageExtra1);
            tabControlMain.TabPages.Remove(tabPageExtra2);
            tabControlMain.TabPages.Remove(tabPageExtra3);

            // Flags are tested from A to E and the first true one wins. This chain has no branch
            // for F, so edition F gets the default title even though GetEditionSubTitle has an F
            // subtitle.
            if (isEditionA)
                labelTitle.Text = StringTable.Get(60154);
            else if (isEditionB)
                labelTitle.Text = StringTable.Get(60229);
            else if (isEditionC)
                labelTitle.Text = StringTable.Get(60312);
            else if (isEditionD)
                labelTitle.Text = StringTable.Get(60403);
            else if (isEditionE)
                labelTitle.Text = StringTable.Get(60496);
            else
                labelTitle.Text = StringTable.Get(18418);

            // Both subtitle labels get the same text from GetEditionSubTitle.
            labelSubTitle.Text = GetEditionSubTitle();

            if (isEditionA)
                labelDescription.Text = StringTable.Get(60923);
            else if (isEditionB)
                labelDescription.Text = StringTable.Get(60966);
            else if (isEditionC)
                labelDescription.Text = StringTable.Get(61015);
            else if (isEditionD)
                labelDescription.Text = StringTable.Get(61066);
            else if (isEditionE)
                labelDescription.Text = StringTable.Get(61117);
            else
                labelDescription.Text = StringTable.Get(61160);

            labelSubTitle2.Text = GetEditionSubTitle();

            imageGetterIndex = -1;

            // The three client lists have three names each, matching the three icons chosen for
            // the same clients above.
            int[] productIds;
            if (ClientMode && clientName == StringTable.Get(2011))
            {
                productIds = new int[] { 61205, 61269, 61296 };
            }
            else if (ClientMode && clientName == StringTable.Get(1900))
            {
                productIds = new int[] { 61337, 61364, 61401 };
            }
            else if (ClientMode && clientName == StringTable.Get(1974))
            {
                productIds = new int[] { 61448, 61479, 61520 };
            }
            else
            {
                productIds = new int[]
                {
                    45198, 61571, 45209, 61586, 61607, 61658, 44802, 44787, 61679, 45111,
                    61710, 61717, 45738, 61736, 45858, 61743, 61770, 46074, 46224, 46289,
                    46350, 46399, 46458, 61793, 46576, 46643, 46720, 46769, 46091, 46106,
                    46123, 46142, 46159, 46793, 46810, 46876, 46895, 46916, 61804, 61821,
                    61840, 61859, 61890, 61939, 47106, 47165, 61992, 62011, 62032, 47376,
                    62049, 47509, 47584, 47671, 62074, 62091, 62116, 62137, 62154, 62177,
                    62194, 62215, 62248, 48431, 48500, 62275, 62302, 62327, 62368, 62391,
                    48948, 62424, 49030, 62451, 40212, 62476, 61205, 61296, 62521, 61269,
                    62546, 62561, 62624, 49276, 49289, 49345, 49422, 49479, 49552, 49571,
                    62661
                };
            }

            // Every product gets the same second constructor argument, productGroup.
            string productGroup = StringTable.Get(61240);
            List<ProductItem> products = new List<ProductItem>();
            foreach (int productId in productIds)
                products.Add(new ProductItem(StringTable.Get(productId), productGroup));

            olvColumnProductName.ImageGetter = new ImageGetterDelegate(ProductImageGetter);

            // Each item goes through the ProductItem constructor that takes a ProductItem. The
            // view is given this new list, not products.
            List<ProductItem> productCopies = new List<ProductItem>();
            foreach (ProductItem product in products)
                productCopies.Add(new ProductItem(product));

            olvProducts.View = View.Details;
            olvProducts.SetObjects(productCopies);

            // Sorting and grouping by column 1 happen only for the full list. The three short
            // client lists keep their array order.
            if (!ClientMode ||
                (clientName != StringTable.Get(1974) && clientName != StringTable.Get(1900) && clientName != StringTable.Get(2011)))
            {
                olvProducts.Sort();
                olvProducts.BuildGroups(olvProducts.GetColumn(1), SortOrder.Ascending);
            }

            // In client mode, only these seven client names keep the visible product list. Any
            // other client gets the single-product panel, with row selectedProductIndex chosen
            // automatically.
            if (ClientMode
                && clientName != StringTable.Get(1974)
                && clientName != StringTable.Get(1900)
                && clientName != StringTable.Get(2011)
                && clientName != StringTable.Get(2044)
                && clientName != StringTable.Get(2069)
                && clientName != StringTable.Get(2096)
                && clientName != StringTable.Get(2131))
            {
                olvProducts.Visible = false;
                panelProductList.Visible = false;
                panelProductSingle.Visible = true;
                // Row 5 needs at least six items. The three short client lists are excluded by the
                // condition above, so this line always runs against the full list.
                olvProducts.SelectedIndex = selectedProductIndex;
                olvProducts_ColumnClick(olvProducts, new ColumnClickEventArgs(selectedProductIndex));
            }

            imageGetterIndex = -1;

            // The 31 function names share one group string.
            int[] functionIds = new int[]
            {
                14317, 62698, 62705, 62712, 62721, 62730, 62737, 62746, 62753, 62760,
                62767, 62774, 62809, 62816, 49058, 62839, 62862, 62869, 45198, 44802,
                62876, 45209, 62887, 62930, 61658, 61859, 62476, 61571, 61840, 62981,
                48992
            };

            string functionGroup = StringTable.Get(18751);
            List<ProductItem> functions = new List<ProductItem>();
            foreach (int functionId in functionIds)
                functions.Add(new ProductItem(StringTable.Get(functionId), functionGroup));
            // The last function gets a group string of its own, so it is kept apart from the 31
            // above.
            functions.Add(new ProductItem(StringTable.Get(63012), StringTable.Get(63021)));

            olvColumnFunctionName.ImageGetter = new ImageGetterDelegate(FunctionImageGetter);

            List<ProductItem> functionCopies = new List<ProductItem>();
            foreach (ProductItem function in functions)
                functionCopies.Add(new ProductItem(function));

            olvFunctions.View = View.Details;
            olvFunctions.SetObjects(functionCopies);

            // Fixed pixel positions and height set after InitializeComponent replace whatever the
            // designer set for these controls.
            tabControlMain.Location = new Point(0, 110);
            tabControlMain.Height = 535;
            panelLogo.Location = new Point(1200, 24);

            // Root node labelled with the machine name, with image index 0 for both the normal and
            // selected image.
            rootTreeNode = new TreeNode(Environment.MachineName, 0, 0);

            // TabPages indexes count only pages left after the removals above. With the first
            // option checked, pages 2 and 3 are disabled; otherwise pages 1 and 2 are.
            if (radioButtonFirstOption.Checked)
            {
                tabControlMain.TabPages[2].Enabled = false;
                tabControlMain.TabPages[3].Enabled = false;
            }
            else
            {
                tabControlMain.TabPages[1].Enabled = false;
                tabControlMain.TabPages[2].Enabled = false;
            }

            // This adds to the step above. With both controls checked, pages 2, 3 and 4 end up
            // disabled and page 1 stays enabled. With the second option and the check box, pages
            // 1, 2 and 3 are disabled.
            if (checkBoxSecondOption.Checked)
            {
                if (radioButtonFirstOption.Checked)
                {
                    tabControlMain.TabPages[3].Enabled = false;
                    tabControlMain.TabPages[4].Enabled = false;
                }
                else
                {
                    tabControlMain.TabPages[2].Enabled = false;
                    tabControlMain.TabPages[3].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Checks the edition flags from A to F and returns the text for the first true one,
        /// falling back to a default. Unlike the title and description chains in the constructor,
        /// this one includes F.
        /// </summary>
        private string GetEditionSubTitle()
        {
            if (isEditionA)
                return StringTable.Get(60589);
            if (isEditionB)
                return StringTable.Get(60640);
            if (isEditionC)
                return StringTable.Get(60697);
            if (isEditionD)
                return StringTable.Get(60756);
            if (isEditionE)
                return StringTable.Get(60815);
            if (isEditionF)
                return StringTable.Get(60868);
            return StringTable.Get(20535);
        }
    }
}
