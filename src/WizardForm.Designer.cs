using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace QuadeRio
{
    public partial class Wizard
    {
        Label labelTitle;
        Label labelSubTitle;
        Label labelSubTitle2;
        Label labelDescription;
        Panel panelLogo;
        TabPage tabPageExtra1;
        TabPage tabPageExtra2;
        TabPage tabPageExtra3;
        TabPage advancedTabPage;
        TabPage outputTabPage;
        Panel panelProductList;
        Panel panelProductSingle;
        Panel advancedPanel;
        ObjectListView olvProducts;
        OLVColumn olvColumnProductName;
        OLVColumn olvColumnProductGroup;
        ObjectListView olvFunctions;
        OLVColumn olvColumnFunctionName;
        ImageList imageListProducts;
        ImageList imageListFunctions;
        RadioButton radioButtonFirstOption;
        RadioButton radioButtonSecondOption;
        DataGridView dataGridViewFields;
        DataGridViewTextBoxColumn columnFieldName;
        DataGridViewTextBoxColumn columnFieldType;
        DataGridViewTextBoxColumn columnFieldValue;
        Label userLabel;
        Label passwordLabel;
        Label extraFieldLabel;
        TextBox extraTextBox;
        Label extraHintLabel;
        Label optionsLabel;
        CheckBox firstOptionCheckBox;
        Label firstOptionLabel;
        CheckBox secondOptionCheckBox;
        CheckBox appPasswordCheckBox;
        Label appPasswordLabel;
        LinkLabel appPasswordLink;
        Label infoLabel;
        Label noteLabel;
        Label warningLabel;

        // Names the code gives to controls created below.
        TabControl tabControlMain => wizardTabControl;
        TabControl mainTabControl => wizardTabControl;
        ObjectListView providerComboBox => olvProducts;
        ObjectListView outputFormatComboBox => olvFunctions;
        CheckBox checkBoxSecondOption => checkBox5;

        /// <summary>
        /// Creates the wizard's controls. Each page lays its controls out top to bottom; a control
        /// that the code knows under several names is created once and every name reads it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            Text = "QuadeRio";
            ClientSize = new Size(1320, 680);
            StartPosition = FormStartPosition.CenterScreen;

            labelTitle = Place(this, new Label { Location = new Point(12, 8), Font = new Font(Font.FontFamily, 16f, FontStyle.Bold) });
            labelSubTitle = Place(this, new Label { Location = new Point(12, 44) });
            labelSubTitle2 = Place(this, new Label { Location = new Point(12, 64) });
            labelDescription = Place(this, new Label { Location = new Point(12, 84) });
            panelLogo = Place(this, new Panel { Size = new Size(100, 80) });
            statusStrip = Place(this, new StatusStrip());
            statusLabel = new ToolStripStatusLabel();
            statusStrip.Items.Add(statusLabel);

            wizardTabControl = Place(this, new TabControl { Size = new Size(1300, 535) });
            sourceTabPage = Page("Source");
            tabPageExtra1 = Page("Fields");
            tabPageExtra2 = Page("Extra 2");
            tabPageExtra3 = Page("Extra 3");
            loginTabPage = Page("Login");
            accountTabPage = Page("Account");
            destinationTabPage = Page("Destination");
            filesTabPage = Page("Files");
            filterTabPage = Page("Filter");
            advancedTabPage = Page("Advanced");
            outputTabPage = Page("Output");

            // Source: the products (sources) and functions (outputs).
            imageListProducts = new ImageList(components) { ImageSize = new Size(16, 16) };
            imageListFunctions = new ImageList(components) { ImageSize = new Size(16, 16) };
            panelProductList = Place(sourceTabPage, new Panel { Size = new Size(620, 440) });
            panelProductSingle = Place(sourceTabPage, new Panel { Size = new Size(620, 60), Visible = false });
            olvColumnProductName = new OLVColumn { AspectName = "Name", Text = "Source", Width = 380 };
            olvColumnProductGroup = new OLVColumn { AspectName = "Group", Text = "Group", Width = 200 };
            olvProducts = Place(panelProductList, new ObjectListView { Dock = DockStyle.Fill, SmallImageList = imageListProducts });
            olvProducts.Columns.AddRange(new ColumnHeader[] { olvColumnProductName, olvColumnProductGroup });
            olvProducts.SelectedIndexChanged += ApplyProviderSettings;
            olvProducts.ColumnClick += olvProducts_ColumnClick;
            olvColumnFunctionName = new OLVColumn { AspectName = "Name", Text = "Output", Width = 380 };
            olvFunctions = Place(sourceTabPage, new ObjectListView { Size = new Size(420, 440), SmallImageList = imageListFunctions });
            olvFunctions.Columns.Add(olvColumnFunctionName);
            radioButtonFirstOption = Place(sourceTabPage, new RadioButton { Text = "Convert", Checked = true });
            radioButtonSecondOption = Place(sourceTabPage, new RadioButton { Text = "Migrate" });
            checkBox5 = Place(sourceTabPage, new CheckBox { Text = "Options" });

            dataGridViewFields = Place(tabPageExtra1, new DataGridView { Size = new Size(600, 300) });
            columnFieldName = new DataGridViewTextBoxColumn { HeaderText = "Field" };
            columnFieldType = new DataGridViewTextBoxColumn { HeaderText = "Type" };
            columnFieldValue = new DataGridViewTextBoxColumn { HeaderText = "Value" };

            // Login: the account's server, user, password and the provider's extra fields.
            infoLabel = Place(loginTabPage, new Label());
            serverTextBox = Place(loginTabPage, new TextBox { Width = 300 });
            portTextBox = Place(loginTabPage, new TextBox { Width = 80 });
            userLabel = Place(loginTabPage, new Label());
            userNameTextBox = Place(loginTabPage, new TextBox { Width = 300 });
            passwordLabel = Place(loginTabPage, new Label());
            passwordTextBox = Place(loginTabPage, new TextBox { Width = 300, UseSystemPasswordChar = true });
            extraFieldLabel = Place(loginTabPage, new Label());
            extraTextBox = Place(loginTabPage, new TextBox { Width = 300, Visible = false });
            browseButton = Place(loginTabPage, new Button { AutoSize = true });
            extraHintLabel = Place(loginTabPage, new Label());
            optionsLabel = Place(loginTabPage, new Label());
            firstOptionCheckBox = Place(loginTabPage, new CheckBox());
            firstOptionLabel = Place(loginTabPage, new Label());
            secondOptionCheckBox = Place(loginTabPage, new CheckBox());
            appPasswordCheckBox = Place(loginTabPage, new CheckBox());
            appPasswordLabel = Place(loginTabPage, new Label());
            appPasswordLink = Place(loginTabPage, new LinkLabel());
            noteLabel = Place(loginTabPage, new Label());
            warningLabel = Place(loginTabPage, new Label());
            backButton = Place(loginTabPage, new Button { Text = "< Back" });
            nextButton = Place(loginTabPage, new Button { Text = "Next >" });

            filterPanel = Place(filterTabPage, new Panel { Size = new Size(600, 300) });
            advancedPanel = Place(advancedTabPage, new Panel { Size = new Size(600, 300) });

            ResumeLayout(false);
        }

        /// <summary>Adds a page to the wizard's tab control; its controls flow top to bottom.</summary>
        TabPage Page(string text)
        {
            TabPage page = new TabPage(text) { Name = text };
            page.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true });
            wizardTabControl.TabPages.Add(page);
            return page;
        }

        /// <summary>Puts a control on a page's flow, or on any other container as it is.</summary>
        static T Place<T>(Control parent, T control) where T : Control
        {
            if (control is Label || control is CheckBox || control is RadioButton)
                control.AutoSize = true;
            Control target = parent is TabPage ? parent.Controls[0] : parent;
            target.Controls.Add(control);
            return control;
        }
    }
}
