using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1
    {
        /// <summary>
        /// Creates and places every control of the main window. Texts and values are set before
        /// the event handlers are attached, because the handlers need objects that the constructor
        /// creates only after this method returns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new TabControl();
            this.tabPage3 = new TabPage();
            this.groupBox3 = new GroupBox();
            this.label9 = new Label();
            this.comboBoxProgPort = new ComboBox();
            this.buttonProgPortConnect = new Button();
            this.label16 = new Label();
            this.textBoxProgHW = new TextBox();
            this.label15 = new Label();
            this.textBoxProgSW = new TextBox();
            this.buttonAktualizujFW = new Button();
            this.linkLabelDriverHW = new LinkLabel();
            this.groupBoxDevice = new GroupBox();
            this.label1 = new Label();
            this.textBoxDeviceID = new TextBox();
            this.label2 = new Label();
            this.textBoxDeviceManufacturer = new TextBox();
            this.label7 = new Label();
            this.textBoxDeviceModel = new TextBox();
            this.label8 = new Label();
            this.textBoxDeviceTechnology = new TextBox();
            this.label26 = new Label();
            this.textBoxDeviceTargetCount = new TextBox();
            this.label27 = new Label();
            this.textBoxDeviceLUNCount = new TextBox();
            this.label28 = new Label();
            this.textBoxDeviceLUNSizeBlock = new TextBox();
            this.label4 = new Label();
            this.textBoxDeviceBlockSizePages = new TextBox();
            this.label3 = new Label();
            this.textBoxDevicePageSizeBytes = new TextBox();
            this.label24 = new Label();
            this.label31 = new Label();
            this.textBoxDeviceECC = new TextBox();
            this.label25 = new Label();
            this.label5 = new Label();
            this.comboBoxDeviceAlgorithm = new ComboBox();
            this.label17 = new Label();
            this.textBoxONFI = new TextBox();
            this.label29 = new Label();
            this.textBoxDeviceState = new TextBox();
            this.groupBoxDeviceSelect = new GroupBox();
            this.textBoxDeviceSelect = new TextBox();
            this.groupBoxDeviceList = new GroupBox();
            this.groupBox8 = new GroupBox();
            this.textBoxDeviceFilter = new TextBox();
            this.buttonDeviceFilterClear = new Button();
            this.dataGridViewDeviceList = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewTextBoxColumn();
            this.Column10 = new DataGridViewTextBoxColumn();
            this.Column11 = new DataGridViewTextBoxColumn();
            this.Column13 = new DataGridViewTextBoxColumn();
            this.Column14 = new DataGridViewTextBoxColumn();
            this.groupBox5 = new GroupBox();
            this.buttonDeviceReadID = new Button();
            this.treeViewDevice = new TreeView();
            this.imageListTreeView = new ImageList(this.components);
            this.buttonDeviceSendRaport = new Button();
            this.tabPage2 = new TabPage();
            this.groupBox15 = new GroupBox();
            this.textBoxTransferFileProgram = new TextBox();
            this.buttonTransferOpenFile = new Button();
            this.groupBox14 = new GroupBox();
            this.textBoxTransferFileRead = new TextBox();
            this.buttonTransferSaveFile = new Button();
            this.groupBox17 = new GroupBox();
            this.buttonTransferOdczytajPamiec = new Button();
            this.buttonTransferZapiszPamiec = new Button();
            this.buttonTransferKasujPamiec = new Button();
            this.buttonTransferWeryfikujPamiec = new Button();
            this.buttonTransferSkanujPamiec = new Button();
            this.buttonTransferAnuluj = new Button();
            this.buttonAnalizujWsad = new Button();
            this.buttonImageAnalyzeECC = new Button();
            this.buttonAnalizujD5500 = new Button();
            this.checkBoxSendDebugInfo = new CheckBox();
            this.groupBoxMapControl = new GroupBox();
            this.button6 = new Button();
            this.button2 = new Button();
            this.button8 = new Button();
            this.button3 = new Button();
            this.button1 = new Button();
            this.label19 = new Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox18 = new GroupBox();
            this.richTextBoxTransferLOG = new RichTextBox();
            this.textBoxTransferPostep = new TextBox();
            this.groupBoxMap = new GroupBox();
            this.panel1 = new Panel();
            this.pictureBoxMap = new PictureBox();
            this.tabPage1 = new TabPage();
            this.groupBoxViewerFile = new GroupBox();
            this.textBoxViewerFile = new TextBox();
            this.buttonViewerOpenFile = new Button();
            this.groupBoxControlFile = new GroupBox();
            this.label10 = new Label();
            this.numericUpDownViewerTarget = new NumericUpDown();
            this.label11 = new Label();
            this.numericUpDownViewerLUN = new NumericUpDown();
            this.label12 = new Label();
            this.numericUpDownViewerBlock = new NumericUpDown();
            this.label13 = new Label();
            this.numericUpDownViewerPage = new NumericUpDown();
            this.label6 = new Label();
            this.textBoxViewerStatus = new TextBox();
            this.label14 = new Label();
            this.groupBoxPageFile = new GroupBox();
            this.richTextBoxViewerFile = new RichTextBox();
            this.contextMenuStripZawartoscPlik = new ContextMenuStrip(this.components);
            this.zapiszStronęDoPlikuToolStripMenuItem = new ToolStripMenuItem();
            this.wczytajStronęZPlikuToolStripMenuItem = new ToolStripMenuItem();
            this.groupBox11 = new GroupBox();
            this.label30 = new Label();
            this.numericUpDownReadDie = new NumericUpDown();
            this.label20 = new Label();
            this.numericUpDownReadLUN = new NumericUpDown();
            this.label21 = new Label();
            this.numericUpDownReadBlock = new NumericUpDown();
            this.label22 = new Label();
            this.numericUpDownReadPageInBlock = new NumericUpDown();
            this.label23 = new Label();
            this.textBoxReadPage = new TextBox();
            this.groupBox2 = new GroupBox();
            this.richTextBoxPageArea = new RichTextBox();
            this.tabPage5 = new TabPage();
            this.groupBox1 = new GroupBox();
            this.listViewFileUpload = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.groupBox19 = new GroupBox();
            this.buttonFileTransferAddFile = new Button();
            this.buttonFileTransferRemoveFromList = new Button();
            this.buttonFileTransferResend = new Button();
            this.buttonFileTransferStart = new Button();
            this.buttonFileTransferStop = new Button();
            this.label32 = new Label();
            this.label18 = new Label();
            this.tabPage4 = new TabPage();
            this.textBoxCoNowego = new TextBox();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabelDevice = new ToolStripStatusLabel();
            this.toolStripStatusLabelQueryCommand = new ToolStripStatusLabel();
            this.toolStripStatusLabelZadanie = new ToolStripStatusLabel();
            this.toolStripProgressBarPostep = new ToolStripProgressBar();
            this.toolStripStatusLabelPostep = new ToolStripStatusLabel();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.imageListIkony = new ImageList(this.components);
            this.menuStrip1 = new MenuStrip();
            this.plikToolStripMenuItem = new ToolStripMenuItem();
            this.languageToolStripMenuItem = new ToolStripMenuItem();
            this.polskiToolStripMenuItem = new ToolStripMenuItem();
            this.englishToolStripMenuItem = new ToolStripMenuItem();
            this.pomocToolStripMenuItem = new ToolStripMenuItem();
            this.imageListLanguage = new ImageList(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxDevice.SuspendLayout();
            this.groupBoxDeviceSelect.SuspendLayout();
            this.groupBoxDeviceList.SuspendLayout();
            this.groupBox8.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewDeviceList)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBoxMapControl.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBoxMap.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxMap)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.groupBoxViewerFile.SuspendLayout();
            this.groupBoxControlFile.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownViewerTarget)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownViewerLUN)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownViewerBlock)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownViewerPage)).BeginInit();
            this.groupBoxPageFile.SuspendLayout();
            this.contextMenuStripZawartoscPlik.SuspendLayout();
            this.groupBox11.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownReadDie)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownReadLUN)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownReadBlock)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownReadPageInBlock)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new Size(1000, 654);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox3);
            this.tabPage3.Controls.Add(this.groupBoxDevice);
            this.tabPage3.Controls.Add(this.groupBoxDeviceSelect);
            this.tabPage3.Controls.Add(this.groupBoxDeviceList);
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new Size(992, 628);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Программатор и память";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.comboBoxProgPort);
            this.groupBox3.Controls.Add(this.buttonProgPortConnect);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.textBoxProgHW);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.textBoxProgSW);
            this.groupBox3.Controls.Add(this.buttonAktualizujFW);
            this.groupBox3.Controls.Add(this.linkLabelDriverHW);
            this.groupBox3.Location = new Point(6, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(300, 136);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.Text = "Программатор";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(6, 22);
            this.label9.Name = "label9";
            this.label9.Size = new Size(37, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Порт:";
            // 
            // comboBoxProgPort
            // 
            this.comboBoxProgPort.DropDownStyle = ComboBoxStyle.DropDown;
            this.comboBoxProgPort.Location = new Point(50, 19);
            this.comboBoxProgPort.Name = "comboBoxProgPort";
            this.comboBoxProgPort.Size = new Size(150, 21);
            this.comboBoxProgPort.TabIndex = 1;
            // 
            // buttonProgPortConnect
            // 
            this.buttonProgPortConnect.Location = new Point(206, 18);
            this.buttonProgPortConnect.Name = "buttonProgPortConnect";
            this.buttonProgPortConnect.Size = new Size(88, 23);
            this.buttonProgPortConnect.TabIndex = 2;
            this.buttonProgPortConnect.Text = "Подключить";
            this.buttonProgPortConnect.Click += new EventHandler(this.buttonProgPortConnect_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(6, 50);
            this.label16.Name = "label16";
            this.label16.Size = new Size(25, 13);
            this.label16.TabIndex = 3;
            this.label16.Text = "HW:";
            // 
            // textBoxProgHW
            // 
            this.textBoxProgHW.Location = new Point(50, 47);
            this.textBoxProgHW.Name = "textBoxProgHW";
            this.textBoxProgHW.ReadOnly = true;
            this.textBoxProgHW.Size = new Size(244, 20);
            this.textBoxProgHW.TabIndex = 4;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(6, 76);
            this.label15.Name = "label15";
            this.label15.Size = new Size(25, 13);
            this.label15.TabIndex = 5;
            this.label15.Text = "SW:";
            // 
            // textBoxProgSW
            // 
            this.textBoxProgSW.Location = new Point(50, 73);
            this.textBoxProgSW.Name = "textBoxProgSW";
            this.textBoxProgSW.ReadOnly = true;
            this.textBoxProgSW.Size = new Size(244, 20);
            this.textBoxProgSW.TabIndex = 6;
            // 
            // buttonAktualizujFW
            // 
            this.buttonAktualizujFW.Enabled = false;
            this.buttonAktualizujFW.Location = new Point(6, 102);
            this.buttonAktualizujFW.Name = "buttonAktualizujFW";
            this.buttonAktualizujFW.Size = new Size(150, 23);
            this.buttonAktualizujFW.TabIndex = 7;
            this.buttonAktualizujFW.Text = "Обновить прошивку";
            this.buttonAktualizujFW.Click += new EventHandler(this.buttonAktualizujFW_Click);
            // 
            // linkLabelDriverHW
            // 
            this.linkLabelDriverHW.AutoSize = true;
            this.linkLabelDriverHW.Location = new Point(170, 107);
            this.linkLabelDriverHW.Name = "linkLabelDriverHW";
            this.linkLabelDriverHW.Size = new Size(70, 13);
            this.linkLabelDriverHW.TabIndex = 8;
            this.linkLabelDriverHW.Text = "Драйвер USB";
            this.linkLabelDriverHW.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelDriverHW_LinkClicked);
            // 
            // groupBoxDevice
            // 
            this.groupBoxDevice.Controls.Add(this.label1);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceID);
            this.groupBoxDevice.Controls.Add(this.label2);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceManufacturer);
            this.groupBoxDevice.Controls.Add(this.label7);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceModel);
            this.groupBoxDevice.Controls.Add(this.label8);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceTechnology);
            this.groupBoxDevice.Controls.Add(this.label26);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceTargetCount);
            this.groupBoxDevice.Controls.Add(this.label27);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceLUNCount);
            this.groupBoxDevice.Controls.Add(this.label28);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceLUNSizeBlock);
            this.groupBoxDevice.Controls.Add(this.label4);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceBlockSizePages);
            this.groupBoxDevice.Controls.Add(this.label3);
            this.groupBoxDevice.Controls.Add(this.textBoxDevicePageSizeBytes);
            this.groupBoxDevice.Controls.Add(this.label24);
            this.groupBoxDevice.Controls.Add(this.label31);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceECC);
            this.groupBoxDevice.Controls.Add(this.label25);
            this.groupBoxDevice.Controls.Add(this.label5);
            this.groupBoxDevice.Controls.Add(this.comboBoxDeviceAlgorithm);
            this.groupBoxDevice.Controls.Add(this.label17);
            this.groupBoxDevice.Controls.Add(this.textBoxONFI);
            this.groupBoxDevice.Controls.Add(this.label29);
            this.groupBoxDevice.Controls.Add(this.textBoxDeviceState);
            this.groupBoxDevice.Location = new Point(6, 148);
            this.groupBoxDevice.Name = "groupBoxDevice";
            this.groupBoxDevice.Size = new Size(300, 418);
            this.groupBoxDevice.TabIndex = 1;
            this.groupBoxDevice.Text = "Память";
            this.groupBoxDevice.TextChanged += new EventHandler(this.groupBoxDevice_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(25, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID:";
            // 
            // textBoxDeviceID
            // 
            this.textBoxDeviceID.Location = new Point(115, 19);
            this.textBoxDeviceID.Name = "textBoxDeviceID";
            this.textBoxDeviceID.Size = new Size(179, 20);
            this.textBoxDeviceID.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(91, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Производитель:";
            // 
            // textBoxDeviceManufacturer
            // 
            this.textBoxDeviceManufacturer.Location = new Point(115, 49);
            this.textBoxDeviceManufacturer.Name = "textBoxDeviceManufacturer";
            this.textBoxDeviceManufacturer.Size = new Size(179, 20);
            this.textBoxDeviceManufacturer.TabIndex = 3;
            this.textBoxDeviceManufacturer.TextChanged += new EventHandler(this.textBoxDeviceManufacturer_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(6, 82);
            this.label7.Name = "label7";
            this.label7.Size = new Size(49, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Модель:";
            // 
            // textBoxDeviceModel
            // 
            this.textBoxDeviceModel.Location = new Point(115, 79);
            this.textBoxDeviceModel.Name = "textBoxDeviceModel";
            this.textBoxDeviceModel.Size = new Size(179, 20);
            this.textBoxDeviceModel.TabIndex = 5;
            this.textBoxDeviceModel.TextChanged += new EventHandler(this.textBoxDeviceModel_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 112);
            this.label8.Name = "label8";
            this.label8.Size = new Size(73, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Технология:";
            // 
            // textBoxDeviceTechnology
            // 
            this.textBoxDeviceTechnology.Location = new Point(115, 109);
            this.textBoxDeviceTechnology.Name = "textBoxDeviceTechnology";
            this.textBoxDeviceTechnology.Size = new Size(179, 20);
            this.textBoxDeviceTechnology.TabIndex = 7;
            this.textBoxDeviceTechnology.TextChanged += new EventHandler(this.textBoxDeviceTechnology_TextChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(6, 142);
            this.label26.Name = "label26";
            this.label26.Size = new Size(49, 13);
            this.label26.TabIndex = 8;
            this.label26.Text = "Target:";
            // 
            // textBoxDeviceTargetCount
            // 
            this.textBoxDeviceTargetCount.Location = new Point(115, 139);
            this.textBoxDeviceTargetCount.Name = "textBoxDeviceTargetCount";
            this.textBoxDeviceTargetCount.Size = new Size(179, 20);
            this.textBoxDeviceTargetCount.TabIndex = 9;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new Point(6, 172);
            this.label27.Name = "label27";
            this.label27.Size = new Size(31, 13);
            this.label27.TabIndex = 10;
            this.label27.Text = "LUN:";
            // 
            // textBoxDeviceLUNCount
            // 
            this.textBoxDeviceLUNCount.Location = new Point(115, 169);
            this.textBoxDeviceLUNCount.Name = "textBoxDeviceLUNCount";
            this.textBoxDeviceLUNCount.Size = new Size(179, 20);
            this.textBoxDeviceLUNCount.TabIndex = 11;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new Point(6, 202);
            this.label28.Name = "label28";
            this.label28.Size = new Size(85, 13);
            this.label28.TabIndex = 12;
            this.label28.Text = "Блоков в LUN:";
            // 
            // textBoxDeviceLUNSizeBlock
            // 
            this.textBoxDeviceLUNSizeBlock.Location = new Point(115, 199);
            this.textBoxDeviceLUNSizeBlock.Name = "textBoxDeviceLUNSizeBlock";
            this.textBoxDeviceLUNSizeBlock.Size = new Size(179, 20);
            this.textBoxDeviceLUNSizeBlock.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 232);
            this.label4.Name = "label4";
            this.label4.Size = new Size(103, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Страниц в блоке:";
            // 
            // textBoxDeviceBlockSizePages
            // 
            this.textBoxDeviceBlockSizePages.Location = new Point(115, 229);
            this.textBoxDeviceBlockSizePages.Name = "textBoxDeviceBlockSizePages";
            this.textBoxDeviceBlockSizePages.Size = new Size(179, 20);
            this.textBoxDeviceBlockSizePages.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 262);
            this.label3.Name = "label3";
            this.label3.Size = new Size(109, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Страница + spare:";
            // 
            // textBoxDevicePageSizeBytes
            // 
            this.textBoxDevicePageSizeBytes.Location = new Point(115, 259);
            this.textBoxDevicePageSizeBytes.Name = "textBoxDevicePageSizeBytes";
            this.textBoxDevicePageSizeBytes.Size = new Size(120, 20);
            this.textBoxDevicePageSizeBytes.TabIndex = 17;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new Point(241, 262);
            this.label24.Name = "label24";
            this.label24.Size = new Size(43, 13);
            this.label24.TabIndex = 18;
            this.label24.Text = "байтов";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new Point(6, 292);
            this.label31.Name = "label31";
            this.label31.Size = new Size(31, 13);
            this.label31.TabIndex = 19;
            this.label31.Text = "ECC:";
            // 
            // textBoxDeviceECC
            // 
            this.textBoxDeviceECC.Location = new Point(115, 289);
            this.textBoxDeviceECC.Name = "textBoxDeviceECC";
            this.textBoxDeviceECC.Size = new Size(120, 20);
            this.textBoxDeviceECC.TabIndex = 20;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new Point(241, 292);
            this.label25.Name = "label25";
            this.label25.Size = new Size(25, 13);
            this.label25.TabIndex = 21;
            this.label25.Text = "бит";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(6, 322);
            this.label5.Name = "label5";
            this.label5.Size = new Size(61, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "Алгоритм:";
            // 
            // comboBoxDeviceAlgorithm
            // 
            this.comboBoxDeviceAlgorithm.DropDownStyle = ComboBoxStyle.DropDown;
            this.comboBoxDeviceAlgorithm.Items.AddRange(new object[] {
            "--",
            "NAND12B",
            "NAND13B"});
            this.comboBoxDeviceAlgorithm.Location = new Point(115, 319);
            this.comboBoxDeviceAlgorithm.Name = "comboBoxDeviceAlgorithm";
            this.comboBoxDeviceAlgorithm.Size = new Size(179, 21);
            this.comboBoxDeviceAlgorithm.TabIndex = 23;
            this.comboBoxDeviceAlgorithm.TextChanged += new EventHandler(this.comboBoxDeviceAlgorithm_TextChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(6, 352);
            this.label17.Name = "label17";
            this.label17.Size = new Size(37, 13);
            this.label17.TabIndex = 24;
            this.label17.Text = "ONFI:";
            // 
            // textBoxONFI
            // 
            this.textBoxONFI.Location = new Point(115, 349);
            this.textBoxONFI.Name = "textBoxONFI";
            this.textBoxONFI.ReadOnly = true;
            this.textBoxONFI.Size = new Size(179, 20);
            this.textBoxONFI.TabIndex = 25;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new Point(6, 382);
            this.label29.Name = "label29";
            this.label29.Size = new Size(67, 13);
            this.label29.TabIndex = 26;
            this.label29.Text = "Состояние:";
            // 
            // textBoxDeviceState
            // 
            this.textBoxDeviceState.Location = new Point(115, 379);
            this.textBoxDeviceState.Name = "textBoxDeviceState";
            this.textBoxDeviceState.ReadOnly = true;
            this.textBoxDeviceState.Size = new Size(179, 20);
            this.textBoxDeviceState.TabIndex = 27;
            // 
            // groupBoxDeviceSelect
            // 
            this.groupBoxDeviceSelect.Controls.Add(this.textBoxDeviceSelect);
            this.groupBoxDeviceSelect.Location = new Point(6, 572);
            this.groupBoxDeviceSelect.Name = "groupBoxDeviceSelect";
            this.groupBoxDeviceSelect.Size = new Size(300, 50);
            this.groupBoxDeviceSelect.TabIndex = 2;
            this.groupBoxDeviceSelect.Text = "Выбранная память";
            // 
            // textBoxDeviceSelect
            // 
            this.textBoxDeviceSelect.Location = new Point(6, 19);
            this.textBoxDeviceSelect.Name = "textBoxDeviceSelect";
            this.textBoxDeviceSelect.ReadOnly = true;
            this.textBoxDeviceSelect.Size = new Size(288, 20);
            this.textBoxDeviceSelect.TabIndex = 0;
            // 
            // groupBoxDeviceList
            // 
            this.groupBoxDeviceList.Controls.Add(this.groupBox8);
            this.groupBoxDeviceList.Controls.Add(this.dataGridViewDeviceList);
            this.groupBoxDeviceList.Location = new Point(312, 6);
            this.groupBoxDeviceList.Name = "groupBoxDeviceList";
            this.groupBoxDeviceList.Size = new Size(674, 330);
            this.groupBoxDeviceList.TabIndex = 3;
            this.groupBoxDeviceList.Text = "Список микросхем";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.textBoxDeviceFilter);
            this.groupBox8.Controls.Add(this.buttonDeviceFilterClear);
            this.groupBox8.Location = new Point(6, 19);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new Size(300, 48);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.Text = "Фильтр";
            // 
            // textBoxDeviceFilter
            // 
            this.textBoxDeviceFilter.Location = new Point(6, 19);
            this.textBoxDeviceFilter.Name = "textBoxDeviceFilter";
            this.textBoxDeviceFilter.Size = new Size(250, 20);
            this.textBoxDeviceFilter.TabIndex = 0;
            this.textBoxDeviceFilter.TextChanged += new EventHandler(this.textBoxDeviceFilter_TextChanged);
            // 
            // buttonDeviceFilterClear
            // 
            this.buttonDeviceFilterClear.Location = new Point(262, 17);
            this.buttonDeviceFilterClear.Name = "buttonDeviceFilterClear";
            this.buttonDeviceFilterClear.Size = new Size(32, 23);
            this.buttonDeviceFilterClear.TabIndex = 1;
            this.buttonDeviceFilterClear.Text = "X";
            this.buttonDeviceFilterClear.Click += new EventHandler(this.buttonDeviceFilterClear_Click);
            // 
            // dataGridViewDeviceList
            // 
            this.dataGridViewDeviceList.AllowUserToAddRows = false;
            this.dataGridViewDeviceList.AllowUserToDeleteRows = false;
            this.dataGridViewDeviceList.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column11,
            this.Column13,
            this.Column14});
            this.dataGridViewDeviceList.Location = new Point(6, 73);
            this.dataGridViewDeviceList.Name = "dataGridViewDeviceList";
            this.dataGridViewDeviceList.ReadOnly = true;
            this.dataGridViewDeviceList.RowHeadersVisible = false;
            this.dataGridViewDeviceList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewDeviceList.Size = new Size(662, 251);
            this.dataGridViewDeviceList.TabIndex = 1;
            this.dataGridViewDeviceList.CellClick += new DataGridViewCellEventHandler(this.dataGridViewDeviceList_CellClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Производитель";
            this.Column1.Name = "Column1";
            this.Column1.Width = 90;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Модель";
            this.Column2.Name = "Column2";
            this.Column2.Width = 110;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "ID";
            this.Column3.Name = "Column3";
            this.Column3.Width = 120;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Технология";
            this.Column4.Name = "Column4";
            this.Column4.Width = 70;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "Target";
            this.Column5.Name = "Column5";
            this.Column5.Width = 45;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "LUN";
            this.Column6.Name = "Column6";
            this.Column6.Width = 35;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "Блоков";
            this.Column7.Name = "Column7";
            this.Column7.Width = 50;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "Страниц";
            this.Column8.Name = "Column8";
            this.Column8.Width = 55;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "Страница";
            this.Column9.Name = "Column9";
            this.Column9.Width = 60;
            // 
            // Column10
            // 
            this.Column10.HeaderText = "Spare";
            this.Column10.Name = "Column10";
            this.Column10.Width = 45;
            // 
            // Column11
            // 
            this.Column11.HeaderText = "Алгоритм";
            this.Column11.Name = "Column11";
            this.Column11.Width = 65;
            // 
            // Column13
            // 
            this.Column13.HeaderText = "ECC";
            this.Column13.Name = "Column13";
            this.Column13.Width = 35;
            // 
            // Column14
            // 
            this.Column14.HeaderText = "Примечание";
            this.Column14.Name = "Column14";
            this.Column14.Width = 160;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.buttonDeviceReadID);
            this.groupBox5.Controls.Add(this.treeViewDevice);
            this.groupBox5.Controls.Add(this.buttonDeviceSendRaport);
            this.groupBox5.Location = new Point(312, 342);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(674, 280);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.Text = "ONFI";
            // 
            // buttonDeviceReadID
            // 
            this.buttonDeviceReadID.Location = new Point(6, 19);
            this.buttonDeviceReadID.Name = "buttonDeviceReadID";
            this.buttonDeviceReadID.Size = new Size(140, 23);
            this.buttonDeviceReadID.TabIndex = 0;
            this.buttonDeviceReadID.Text = "Прочитать ID";
            this.buttonDeviceReadID.Click += new EventHandler(this.buttonDeviceReadID_Click);
            // 
            // treeViewDevice
            // 
            this.treeViewDevice.ImageList = this.imageListTreeView;
            this.treeViewDevice.Location = new Point(6, 48);
            this.treeViewDevice.Name = "treeViewDevice";
            this.treeViewDevice.Size = new Size(662, 226);
            this.treeViewDevice.TabIndex = 1;
            // 
            // imageListTreeView
            // 
            // 
            // buttonDeviceSendRaport
            // 
            this.buttonDeviceSendRaport.Location = new Point(152, 19);
            this.buttonDeviceSendRaport.Name = "buttonDeviceSendRaport";
            this.buttonDeviceSendRaport.Size = new Size(140, 23);
            this.buttonDeviceSendRaport.TabIndex = 2;
            this.buttonDeviceSendRaport.Text = "Отправить отчёт";
            this.buttonDeviceSendRaport.Click += new EventHandler(this.buttonDeviceSendRaport_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox15);
            this.tabPage2.Controls.Add(this.groupBox14);
            this.tabPage2.Controls.Add(this.groupBox17);
            this.tabPage2.Controls.Add(this.groupBoxMapControl);
            this.tabPage2.Controls.Add(this.groupBox18);
            this.tabPage2.Controls.Add(this.groupBoxMap);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(992, 628);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Передача и анализ";
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.textBoxTransferFileProgram);
            this.groupBox15.Controls.Add(this.buttonTransferOpenFile);
            this.groupBox15.Location = new Point(6, 6);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new Size(487, 50);
            this.groupBox15.TabIndex = 0;
            this.groupBox15.Text = "Файл для записи";
            // 
            // textBoxTransferFileProgram
            // 
            this.textBoxTransferFileProgram.Location = new Point(6, 19);
            this.textBoxTransferFileProgram.Name = "textBoxTransferFileProgram";
            this.textBoxTransferFileProgram.Size = new Size(437, 20);
            this.textBoxTransferFileProgram.TabIndex = 0;
            // 
            // buttonTransferOpenFile
            // 
            this.buttonTransferOpenFile.Location = new Point(449, 17);
            this.buttonTransferOpenFile.Name = "buttonTransferOpenFile";
            this.buttonTransferOpenFile.Size = new Size(32, 23);
            this.buttonTransferOpenFile.TabIndex = 1;
            this.buttonTransferOpenFile.Text = "...";
            this.buttonTransferOpenFile.Click += new EventHandler(this.buttonTransferOpenFile_Click);
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.textBoxTransferFileRead);
            this.groupBox14.Controls.Add(this.buttonTransferSaveFile);
            this.groupBox14.Location = new Point(499, 6);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new Size(487, 50);
            this.groupBox14.TabIndex = 1;
            this.groupBox14.Text = "Файл для чтения";
            // 
            // textBoxTransferFileRead
            // 
            this.textBoxTransferFileRead.Location = new Point(6, 19);
            this.textBoxTransferFileRead.Name = "textBoxTransferFileRead";
            this.textBoxTransferFileRead.Size = new Size(437, 20);
            this.textBoxTransferFileRead.TabIndex = 0;
            // 
            // buttonTransferSaveFile
            // 
            this.buttonTransferSaveFile.Location = new Point(449, 17);
            this.buttonTransferSaveFile.Name = "buttonTransferSaveFile";
            this.buttonTransferSaveFile.Size = new Size(32, 23);
            this.buttonTransferSaveFile.TabIndex = 1;
            this.buttonTransferSaveFile.Text = "...";
            this.buttonTransferSaveFile.Click += new EventHandler(this.buttonTransferSaveFile_Click);
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.buttonTransferOdczytajPamiec);
            this.groupBox17.Controls.Add(this.buttonTransferZapiszPamiec);
            this.groupBox17.Controls.Add(this.buttonTransferKasujPamiec);
            this.groupBox17.Controls.Add(this.buttonTransferWeryfikujPamiec);
            this.groupBox17.Controls.Add(this.buttonTransferSkanujPamiec);
            this.groupBox17.Controls.Add(this.buttonTransferAnuluj);
            this.groupBox17.Controls.Add(this.buttonAnalizujWsad);
            this.groupBox17.Controls.Add(this.buttonImageAnalyzeECC);
            this.groupBox17.Controls.Add(this.buttonAnalizujD5500);
            this.groupBox17.Controls.Add(this.checkBoxSendDebugInfo);
            this.groupBox17.Location = new Point(6, 62);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new Size(220, 326);
            this.groupBox17.TabIndex = 2;
            this.groupBox17.Text = "Операции";
            // 
            // buttonTransferOdczytajPamiec
            // 
            this.buttonTransferOdczytajPamiec.Location = new Point(6, 19);
            this.buttonTransferOdczytajPamiec.Name = "buttonTransferOdczytajPamiec";
            this.buttonTransferOdczytajPamiec.Size = new Size(208, 23);
            this.buttonTransferOdczytajPamiec.TabIndex = 0;
            this.buttonTransferOdczytajPamiec.Text = "Прочитать";
            this.buttonTransferOdczytajPamiec.Click += new EventHandler(this.buttonTransferOdczytajPamiec_Click);
            // 
            // buttonTransferZapiszPamiec
            // 
            this.buttonTransferZapiszPamiec.Location = new Point(6, 48);
            this.buttonTransferZapiszPamiec.Name = "buttonTransferZapiszPamiec";
            this.buttonTransferZapiszPamiec.Size = new Size(208, 23);
            this.buttonTransferZapiszPamiec.TabIndex = 1;
            this.buttonTransferZapiszPamiec.Text = "Записать";
            this.buttonTransferZapiszPamiec.Click += new EventHandler(this.buttonTransferZapiszPamiec_Click);
            // 
            // buttonTransferKasujPamiec
            // 
            this.buttonTransferKasujPamiec.Location = new Point(6, 77);
            this.buttonTransferKasujPamiec.Name = "buttonTransferKasujPamiec";
            this.buttonTransferKasujPamiec.Size = new Size(208, 23);
            this.buttonTransferKasujPamiec.TabIndex = 2;
            this.buttonTransferKasujPamiec.Text = "Стереть";
            this.buttonTransferKasujPamiec.Click += new EventHandler(this.buttonTransferKasujPamiec_Click);
            // 
            // buttonTransferWeryfikujPamiec
            // 
            this.buttonTransferWeryfikujPamiec.Location = new Point(6, 106);
            this.buttonTransferWeryfikujPamiec.Name = "buttonTransferWeryfikujPamiec";
            this.buttonTransferWeryfikujPamiec.Size = new Size(208, 23);
            this.buttonTransferWeryfikujPamiec.TabIndex = 3;
            this.buttonTransferWeryfikujPamiec.Text = "Проверить";
            this.buttonTransferWeryfikujPamiec.Click += new EventHandler(this.buttonTransferWeryfikujPamiec_Click);
            // 
            // buttonTransferSkanujPamiec
            // 
            this.buttonTransferSkanujPamiec.Location = new Point(6, 135);
            this.buttonTransferSkanujPamiec.Name = "buttonTransferSkanujPamiec";
            this.buttonTransferSkanujPamiec.Size = new Size(208, 23);
            this.buttonTransferSkanujPamiec.TabIndex = 4;
            this.buttonTransferSkanujPamiec.Text = "Сканировать";
            // 
            // buttonTransferAnuluj
            // 
            this.buttonTransferAnuluj.Location = new Point(6, 164);
            this.buttonTransferAnuluj.Name = "buttonTransferAnuluj";
            this.buttonTransferAnuluj.Size = new Size(208, 23);
            this.buttonTransferAnuluj.TabIndex = 5;
            this.buttonTransferAnuluj.Text = "Отмена";
            this.buttonTransferAnuluj.Click += new EventHandler(this.buttonTransferAnuluj_Click);
            // 
            // buttonAnalizujWsad
            // 
            this.buttonAnalizujWsad.Location = new Point(6, 193);
            this.buttonAnalizujWsad.Name = "buttonAnalizujWsad";
            this.buttonAnalizujWsad.Size = new Size(208, 23);
            this.buttonAnalizujWsad.TabIndex = 6;
            this.buttonAnalizujWsad.Text = "Анализ файла";
            this.buttonAnalizujWsad.Click += new EventHandler(this.buttonAnalizujWsad_Click);
            // 
            // buttonImageAnalyzeECC
            // 
            this.buttonImageAnalyzeECC.Location = new Point(6, 222);
            this.buttonImageAnalyzeECC.Name = "buttonImageAnalyzeECC";
            this.buttonImageAnalyzeECC.Size = new Size(208, 23);
            this.buttonImageAnalyzeECC.TabIndex = 7;
            this.buttonImageAnalyzeECC.Text = "Анализ ECC";
            this.buttonImageAnalyzeECC.Click += new EventHandler(this.buttonImageAnalyzeECC_Click);
            // 
            // buttonAnalizujD5500
            // 
            this.buttonAnalizujD5500.Location = new Point(6, 251);
            this.buttonAnalizujD5500.Name = "buttonAnalizujD5500";
            this.buttonAnalizujD5500.Size = new Size(208, 23);
            this.buttonAnalizujD5500.TabIndex = 8;
            this.buttonAnalizujD5500.Text = "Подготовить D5500";
            this.buttonAnalizujD5500.Click += new EventHandler(this.buttonPrepareFileD5500_Click);
            // 
            // checkBoxSendDebugInfo
            // 
            this.checkBoxSendDebugInfo.Location = new Point(6, 283);
            this.checkBoxSendDebugInfo.Name = "checkBoxSendDebugInfo";
            this.checkBoxSendDebugInfo.Size = new Size(208, 32);
            this.checkBoxSendDebugInfo.TabIndex = 9;
            this.checkBoxSendDebugInfo.Text = "Отправлять отладочную информацию";
            this.checkBoxSendDebugInfo.CheckedChanged += new EventHandler(this.checkBoxSendDebugInfo_CheckedChanged);
            // 
            // groupBoxMapControl
            // 
            this.groupBoxMapControl.Controls.Add(this.button6);
            this.groupBoxMapControl.Controls.Add(this.button2);
            this.groupBoxMapControl.Controls.Add(this.button8);
            this.groupBoxMapControl.Controls.Add(this.button3);
            this.groupBoxMapControl.Controls.Add(this.button1);
            this.groupBoxMapControl.Controls.Add(this.label19);
            this.groupBoxMapControl.Location = new Point(6, 394);
            this.groupBoxMapControl.Name = "groupBoxMapControl";
            this.groupBoxMapControl.Size = new Size(220, 130);
            this.groupBoxMapControl.TabIndex = 3;
            this.groupBoxMapControl.Text = "Рисование";
            // 
            // button6
            // 
            this.button6.Location = new Point(6, 19);
            this.button6.Name = "button6";
            this.button6.Size = new Size(101, 23);
            this.button6.TabIndex = 0;
            this.button6.Text = "Рисовать";
            this.button6.Click += new EventHandler(this.button6_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(113, 19);
            this.button2.Name = "button2";
            this.button2.Size = new Size(101, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Показать";
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button8
            // 
            this.button8.Location = new Point(6, 48);
            this.button8.Name = "button8";
            this.button8.Size = new Size(101, 23);
            this.button8.TabIndex = 2;
            this.button8.Text = "Рамка";
            this.button8.Click += new EventHandler(this.button8_Click);
            // 
            // button3
            // 
            this.button3.Location = new Point(113, 48);
            this.button3.Name = "button3";
            this.button3.Size = new Size(101, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Таймер";
            this.button3.Click += new EventHandler(this.button3_Click_1);
            // 
            // button1
            // 
            this.button1.Location = new Point(6, 77);
            this.button1.Name = "button1";
            this.button1.Size = new Size(101, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Очистить";
            this.button1.Click += new EventHandler(this.button1_Click_1);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(6, 108);
            this.label19.Name = "label19";
            this.label19.Size = new Size(37, 13);
            this.label19.TabIndex = 5;
            this.label19.Text = "0 x 0";
            // 
            // timer1
            // 
            this.timer1.Interval = 100;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.richTextBoxTransferLOG);
            this.groupBox18.Controls.Add(this.textBoxTransferPostep);
            this.groupBox18.Location = new Point(232, 62);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new Size(360, 560);
            this.groupBox18.TabIndex = 4;
            this.groupBox18.Text = "Журнал";
            // 
            // richTextBoxTransferLOG
            // 
            this.richTextBoxTransferLOG.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.richTextBoxTransferLOG.Location = new Point(6, 19);
            this.richTextBoxTransferLOG.Name = "richTextBoxTransferLOG";
            this.richTextBoxTransferLOG.ReadOnly = true;
            this.richTextBoxTransferLOG.Size = new Size(348, 509);
            this.richTextBoxTransferLOG.TabIndex = 0;
            this.richTextBoxTransferLOG.Text = "";
            // 
            // textBoxTransferPostep
            // 
            this.textBoxTransferPostep.Location = new Point(6, 534);
            this.textBoxTransferPostep.Name = "textBoxTransferPostep";
            this.textBoxTransferPostep.ReadOnly = true;
            this.textBoxTransferPostep.Size = new Size(348, 20);
            this.textBoxTransferPostep.TabIndex = 1;
            // 
            // groupBoxMap
            // 
            this.groupBoxMap.Controls.Add(this.panel1);
            this.groupBoxMap.Location = new Point(598, 62);
            this.groupBoxMap.Name = "groupBoxMap";
            this.groupBoxMap.Size = new Size(388, 560);
            this.groupBoxMap.TabIndex = 5;
            this.groupBoxMap.Text = "Карта памяти";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBoxMap);
            this.panel1.AutoScroll = true;
            this.panel1.Location = new Point(6, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(376, 535);
            this.panel1.TabIndex = 0;
            // 
            // pictureBoxMap
            // 
            this.pictureBoxMap.Location = new Point(0, 0);
            this.pictureBoxMap.Name = "pictureBoxMap";
            this.pictureBoxMap.Size = new Size(504, 657);
            this.pictureBoxMap.TabIndex = 0;
            this.pictureBoxMap.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBoxViewerFile);
            this.tabPage1.Controls.Add(this.groupBoxControlFile);
            this.tabPage1.Controls.Add(this.groupBoxPageFile);
            this.tabPage1.Controls.Add(this.groupBox11);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(992, 628);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Просмотр файла";
            // 
            // groupBoxViewerFile
            // 
            this.groupBoxViewerFile.Controls.Add(this.textBoxViewerFile);
            this.groupBoxViewerFile.Controls.Add(this.buttonViewerOpenFile);
            this.groupBoxViewerFile.Location = new Point(6, 6);
            this.groupBoxViewerFile.Name = "groupBoxViewerFile";
            this.groupBoxViewerFile.Size = new Size(980, 50);
            this.groupBoxViewerFile.TabIndex = 0;
            this.groupBoxViewerFile.Text = "Выбранный файл";
            // 
            // textBoxViewerFile
            // 
            this.textBoxViewerFile.Location = new Point(6, 19);
            this.textBoxViewerFile.Name = "textBoxViewerFile";
            this.textBoxViewerFile.Size = new Size(880, 20);
            this.textBoxViewerFile.TabIndex = 0;
            // 
            // buttonViewerOpenFile
            // 
            this.buttonViewerOpenFile.Location = new Point(892, 17);
            this.buttonViewerOpenFile.Name = "buttonViewerOpenFile";
            this.buttonViewerOpenFile.Size = new Size(82, 23);
            this.buttonViewerOpenFile.TabIndex = 1;
            this.buttonViewerOpenFile.Text = "Открыть";
            this.buttonViewerOpenFile.Click += new EventHandler(this.buttonViewerOpenFile_Click);
            // 
            // groupBoxControlFile
            // 
            this.groupBoxControlFile.Controls.Add(this.label10);
            this.groupBoxControlFile.Controls.Add(this.numericUpDownViewerTarget);
            this.groupBoxControlFile.Controls.Add(this.label11);
            this.groupBoxControlFile.Controls.Add(this.numericUpDownViewerLUN);
            this.groupBoxControlFile.Controls.Add(this.label12);
            this.groupBoxControlFile.Controls.Add(this.numericUpDownViewerBlock);
            this.groupBoxControlFile.Controls.Add(this.label13);
            this.groupBoxControlFile.Controls.Add(this.numericUpDownViewerPage);
            this.groupBoxControlFile.Controls.Add(this.label6);
            this.groupBoxControlFile.Controls.Add(this.textBoxViewerStatus);
            this.groupBoxControlFile.Controls.Add(this.label14);
            this.groupBoxControlFile.Location = new Point(6, 62);
            this.groupBoxControlFile.Name = "groupBoxControlFile";
            this.groupBoxControlFile.Size = new Size(250, 276);
            this.groupBoxControlFile.TabIndex = 1;
            this.groupBoxControlFile.Text = "Адрес страницы";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(6, 22);
            this.label10.Name = "label10";
            this.label10.Size = new Size(49, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Target:";
            // 
            // numericUpDownViewerTarget
            // 
            this.numericUpDownViewerTarget.Location = new Point(90, 19);
            this.numericUpDownViewerTarget.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownViewerTarget.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownViewerTarget.Name = "numericUpDownViewerTarget";
            this.numericUpDownViewerTarget.Size = new Size(154, 20);
            this.numericUpDownViewerTarget.TabIndex = 1;
            this.numericUpDownViewerTarget.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownViewerTarget.ValueChanged += new EventHandler(this.numericUpDownViewerTarget_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(6, 48);
            this.label11.Name = "label11";
            this.label11.Size = new Size(31, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "LUN:";
            // 
            // numericUpDownViewerLUN
            // 
            this.numericUpDownViewerLUN.Location = new Point(90, 45);
            this.numericUpDownViewerLUN.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownViewerLUN.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownViewerLUN.Name = "numericUpDownViewerLUN";
            this.numericUpDownViewerLUN.Size = new Size(154, 20);
            this.numericUpDownViewerLUN.TabIndex = 3;
            this.numericUpDownViewerLUN.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownViewerLUN.ValueChanged += new EventHandler(this.numericUpDownViewerTarget_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(6, 74);
            this.label12.Name = "label12";
            this.label12.Size = new Size(43, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "Block:";
            // 
            // numericUpDownViewerBlock
            // 
            this.numericUpDownViewerBlock.Location = new Point(90, 71);
            this.numericUpDownViewerBlock.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownViewerBlock.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownViewerBlock.Name = "numericUpDownViewerBlock";
            this.numericUpDownViewerBlock.Size = new Size(154, 20);
            this.numericUpDownViewerBlock.TabIndex = 5;
            this.numericUpDownViewerBlock.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownViewerBlock.ValueChanged += new EventHandler(this.numericUpDownViewerTarget_ValueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(6, 100);
            this.label13.Name = "label13";
            this.label13.Size = new Size(37, 13);
            this.label13.TabIndex = 6;
            this.label13.Text = "Page:";
            // 
            // numericUpDownViewerPage
            // 
            this.numericUpDownViewerPage.Location = new Point(90, 97);
            this.numericUpDownViewerPage.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownViewerPage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownViewerPage.Name = "numericUpDownViewerPage";
            this.numericUpDownViewerPage.Size = new Size(154, 20);
            this.numericUpDownViewerPage.TabIndex = 7;
            this.numericUpDownViewerPage.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownViewerPage.ValueChanged += new EventHandler(this.numericUpDownViewerTarget_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(6, 126);
            this.label6.Name = "label6";
            this.label6.Size = new Size(61, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Смещение:";
            // 
            // textBoxViewerStatus
            // 
            this.textBoxViewerStatus.Location = new Point(90, 123);
            this.textBoxViewerStatus.Name = "textBoxViewerStatus";
            this.textBoxViewerStatus.ReadOnly = true;
            this.textBoxViewerStatus.Size = new Size(154, 20);
            this.textBoxViewerStatus.TabIndex = 9;
            // 
            // label14
            // 
            this.label14.Location = new Point(6, 155);
            this.label14.Name = "label14";
            this.label14.Size = new Size(238, 30);
            this.label14.TabIndex = 10;
            this.label14.Text = "Правый щелчок: сохранить/загрузить страницу";
            // 
            // groupBoxPageFile
            // 
            this.groupBoxPageFile.Controls.Add(this.richTextBoxViewerFile);
            this.groupBoxPageFile.Location = new Point(262, 62);
            this.groupBoxPageFile.Name = "groupBoxPageFile";
            this.groupBoxPageFile.Size = new Size(724, 276);
            this.groupBoxPageFile.TabIndex = 2;
            this.groupBoxPageFile.Text = "Содержимое страницы";
            // 
            // richTextBoxViewerFile
            // 
            this.richTextBoxViewerFile.ContextMenuStrip = this.contextMenuStripZawartoscPlik;
            this.richTextBoxViewerFile.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.richTextBoxViewerFile.Location = new Point(6, 19);
            this.richTextBoxViewerFile.Name = "richTextBoxViewerFile";
            this.richTextBoxViewerFile.ReadOnly = true;
            this.richTextBoxViewerFile.Size = new Size(712, 251);
            this.richTextBoxViewerFile.TabIndex = 0;
            this.richTextBoxViewerFile.Text = "";
            // 
            // contextMenuStripZawartoscPlik
            // 
            this.contextMenuStripZawartoscPlik.Items.AddRange(new ToolStripItem[] {
            this.zapiszStronęDoPlikuToolStripMenuItem,
            this.wczytajStronęZPlikuToolStripMenuItem});
            this.contextMenuStripZawartoscPlik.Name = "contextMenuStripZawartoscPlik";
            this.contextMenuStripZawartoscPlik.Size = new Size(240, 48);
            // 
            // zapiszStronęDoPlikuToolStripMenuItem
            // 
            this.zapiszStronęDoPlikuToolStripMenuItem.Name = "zapiszStronęDoPlikuToolStripMenuItem";
            this.zapiszStronęDoPlikuToolStripMenuItem.Text = "Сохранить страницу в файл";
            this.zapiszStronęDoPlikuToolStripMenuItem.Click += new EventHandler(this.zapiszStronęDoPlikuToolStripMenuItem_Click);
            // 
            // wczytajStronęZPlikuToolStripMenuItem
            // 
            this.wczytajStronęZPlikuToolStripMenuItem.Name = "wczytajStronęZPlikuToolStripMenuItem";
            this.wczytajStronęZPlikuToolStripMenuItem.Text = "Загрузить страницу из файла";
            this.wczytajStronęZPlikuToolStripMenuItem.Click += new EventHandler(this.wczytajStronęZPlikuToolStripMenuItem_Click);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label30);
            this.groupBox11.Controls.Add(this.numericUpDownReadDie);
            this.groupBox11.Controls.Add(this.label20);
            this.groupBox11.Controls.Add(this.numericUpDownReadLUN);
            this.groupBox11.Controls.Add(this.label21);
            this.groupBox11.Controls.Add(this.numericUpDownReadBlock);
            this.groupBox11.Controls.Add(this.label22);
            this.groupBox11.Controls.Add(this.numericUpDownReadPageInBlock);
            this.groupBox11.Controls.Add(this.label23);
            this.groupBox11.Controls.Add(this.textBoxReadPage);
            this.groupBox11.Location = new Point(6, 344);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new Size(250, 278);
            this.groupBox11.TabIndex = 3;
            this.groupBox11.Text = "Чтение страницы из памяти";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new Point(6, 22);
            this.label30.Name = "label30";
            this.label30.Size = new Size(31, 13);
            this.label30.TabIndex = 0;
            this.label30.Text = "Die:";
            // 
            // numericUpDownReadDie
            // 
            this.numericUpDownReadDie.Location = new Point(90, 19);
            this.numericUpDownReadDie.Name = "numericUpDownReadDie";
            this.numericUpDownReadDie.Size = new Size(154, 20);
            this.numericUpDownReadDie.TabIndex = 1;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(6, 48);
            this.label20.Name = "label20";
            this.label20.Size = new Size(31, 13);
            this.label20.TabIndex = 2;
            this.label20.Text = "LUN:";
            // 
            // numericUpDownReadLUN
            // 
            this.numericUpDownReadLUN.Location = new Point(90, 45);
            this.numericUpDownReadLUN.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownReadLUN.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownReadLUN.Name = "numericUpDownReadLUN";
            this.numericUpDownReadLUN.Size = new Size(154, 20);
            this.numericUpDownReadLUN.TabIndex = 3;
            this.numericUpDownReadLUN.ValueChanged += new EventHandler(this.numericUpDownReadPage_ValueChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new Point(6, 74);
            this.label21.Name = "label21";
            this.label21.Size = new Size(43, 13);
            this.label21.TabIndex = 4;
            this.label21.Text = "Block:";
            // 
            // numericUpDownReadBlock
            // 
            this.numericUpDownReadBlock.Location = new Point(90, 71);
            this.numericUpDownReadBlock.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownReadBlock.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownReadBlock.Name = "numericUpDownReadBlock";
            this.numericUpDownReadBlock.Size = new Size(154, 20);
            this.numericUpDownReadBlock.TabIndex = 5;
            this.numericUpDownReadBlock.ValueChanged += new EventHandler(this.numericUpDownReadPage_ValueChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new Point(6, 100);
            this.label22.Name = "label22";
            this.label22.Size = new Size(37, 13);
            this.label22.TabIndex = 6;
            this.label22.Text = "Page:";
            // 
            // numericUpDownReadPageInBlock
            // 
            this.numericUpDownReadPageInBlock.Location = new Point(90, 97);
            this.numericUpDownReadPageInBlock.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownReadPageInBlock.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownReadPageInBlock.Name = "numericUpDownReadPageInBlock";
            this.numericUpDownReadPageInBlock.Size = new Size(154, 20);
            this.numericUpDownReadPageInBlock.TabIndex = 7;
            this.numericUpDownReadPageInBlock.ValueChanged += new EventHandler(this.numericUpDownReadPage_ValueChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new Point(6, 126);
            this.label23.Name = "label23";
            this.label23.Size = new Size(43, 13);
            this.label23.TabIndex = 8;
            this.label23.Text = "Адрес:";
            // 
            // textBoxReadPage
            // 
            this.textBoxReadPage.Location = new Point(90, 123);
            this.textBoxReadPage.Name = "textBoxReadPage";
            this.textBoxReadPage.ReadOnly = true;
            this.textBoxReadPage.Size = new Size(154, 20);
            this.textBoxReadPage.TabIndex = 9;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.richTextBoxPageArea);
            this.groupBox2.Location = new Point(262, 344);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(724, 278);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.Text = "Страница памяти";
            // 
            // richTextBoxPageArea
            // 
            this.richTextBoxPageArea.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.richTextBoxPageArea.Location = new Point(6, 19);
            this.richTextBoxPageArea.Name = "richTextBoxPageArea";
            this.richTextBoxPageArea.ReadOnly = true;
            this.richTextBoxPageArea.Size = new Size(712, 253);
            this.richTextBoxPageArea.TabIndex = 0;
            this.richTextBoxPageArea.Text = "";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBox1);
            this.tabPage5.Controls.Add(this.groupBox19);
            this.tabPage5.Location = new Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new Size(992, 628);
            this.tabPage5.TabIndex = 3;
            this.tabPage5.Text = "Передача файлов";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listViewFileUpload);
            this.groupBox1.Location = new Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(780, 616);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "Файлы";
            // 
            // listViewFileUpload
            // 
            this.listViewFileUpload.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listViewFileUpload.FullRowSelect = true;
            this.listViewFileUpload.Location = new Point(6, 19);
            this.listViewFileUpload.Name = "listViewFileUpload";
            this.listViewFileUpload.Size = new Size(768, 591);
            this.listViewFileUpload.TabIndex = 0;
            this.listViewFileUpload.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Файл";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Размер";
            this.columnHeader2.Width = 70;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "SHA1";
            this.columnHeader3.Width = 250;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Статус";
            this.columnHeader4.Width = 160;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Дата";
            this.columnHeader5.Width = 80;
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.buttonFileTransferAddFile);
            this.groupBox19.Controls.Add(this.buttonFileTransferRemoveFromList);
            this.groupBox19.Controls.Add(this.buttonFileTransferResend);
            this.groupBox19.Controls.Add(this.buttonFileTransferStart);
            this.groupBox19.Controls.Add(this.buttonFileTransferStop);
            this.groupBox19.Controls.Add(this.label32);
            this.groupBox19.Controls.Add(this.label18);
            this.groupBox19.Location = new Point(792, 6);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new Size(194, 616);
            this.groupBox19.TabIndex = 1;
            this.groupBox19.Text = "Управление";
            // 
            // buttonFileTransferAddFile
            // 
            this.buttonFileTransferAddFile.Location = new Point(6, 19);
            this.buttonFileTransferAddFile.Name = "buttonFileTransferAddFile";
            this.buttonFileTransferAddFile.Size = new Size(182, 23);
            this.buttonFileTransferAddFile.TabIndex = 0;
            this.buttonFileTransferAddFile.Text = "Добавить";
            this.buttonFileTransferAddFile.Click += new EventHandler(this.buttonFileTransferAddFile_Click);
            // 
            // buttonFileTransferRemoveFromList
            // 
            this.buttonFileTransferRemoveFromList.Location = new Point(6, 48);
            this.buttonFileTransferRemoveFromList.Name = "buttonFileTransferRemoveFromList";
            this.buttonFileTransferRemoveFromList.Size = new Size(182, 23);
            this.buttonFileTransferRemoveFromList.TabIndex = 1;
            this.buttonFileTransferRemoveFromList.Text = "Удалить";
            this.buttonFileTransferRemoveFromList.Click += new EventHandler(this.buttonFileTransferRemoveFromList_Click);
            // 
            // buttonFileTransferResend
            // 
            this.buttonFileTransferResend.Location = new Point(6, 77);
            this.buttonFileTransferResend.Name = "buttonFileTransferResend";
            this.buttonFileTransferResend.Size = new Size(182, 23);
            this.buttonFileTransferResend.TabIndex = 2;
            this.buttonFileTransferResend.Text = "Отправить снова";
            this.buttonFileTransferResend.Click += new EventHandler(this.buttonFileTransferResend_Click);
            // 
            // buttonFileTransferStart
            // 
            this.buttonFileTransferStart.Location = new Point(6, 106);
            this.buttonFileTransferStart.Name = "buttonFileTransferStart";
            this.buttonFileTransferStart.Size = new Size(182, 23);
            this.buttonFileTransferStart.TabIndex = 3;
            this.buttonFileTransferStart.Text = "Старт";
            // 
            // buttonFileTransferStop
            // 
            this.buttonFileTransferStop.Location = new Point(6, 135);
            this.buttonFileTransferStop.Name = "buttonFileTransferStop";
            this.buttonFileTransferStop.Size = new Size(182, 23);
            this.buttonFileTransferStop.TabIndex = 4;
            this.buttonFileTransferStop.Text = "Стоп";
            // 
            // label32
            // 
            this.label32.Location = new Point(6, 170);
            this.label32.Name = "label32";
            this.label32.Size = new Size(182, 40);
            this.label32.TabIndex = 5;
            this.label32.Text = "Загрузить файл по списку хэшей (двойной щелчок)";
            this.label32.Click += new EventHandler(this.label32_Click);
            this.label32.DoubleClick += new EventHandler(this.label32_DoubleClick);
            // 
            // label18
            // 
            this.label18.Location = new Point(6, 216);
            this.label18.Name = "label18";
            this.label18.Size = new Size(182, 30);
            this.label18.TabIndex = 6;
            this.label18.Text = "Файлы делятся на части по 1 МБ";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.textBoxCoNowego);
            this.tabPage4.Location = new Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new Size(992, 628);
            this.tabPage4.TabIndex = 4;
            this.tabPage4.Text = "Что нового";
            // 
            // textBoxCoNowego
            // 
            this.textBoxCoNowego.Dock = DockStyle.Fill;
            this.textBoxCoNowego.Location = new Point(0, 0);
            this.textBoxCoNowego.Multiline = true;
            this.textBoxCoNowego.Name = "textBoxCoNowego";
            this.textBoxCoNowego.ReadOnly = true;
            this.textBoxCoNowego.ScrollBars = ScrollBars.Both;
            this.textBoxCoNowego.Size = new Size(992, 628);
            this.textBoxCoNowego.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabelDevice,
            this.toolStripStatusLabelQueryCommand,
            this.toolStripStatusLabelZadanie,
            this.toolStripProgressBarPostep,
            this.toolStripStatusLabelPostep});
            this.statusStrip1.Location = new Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1000, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Порт: закрыт";
            // 
            // toolStripStatusLabelDevice
            // 
            this.toolStripStatusLabelDevice.Name = "toolStripStatusLabelDevice";
            this.toolStripStatusLabelDevice.Text = "--";
            // 
            // toolStripStatusLabelQueryCommand
            // 
            this.toolStripStatusLabelQueryCommand.Name = "toolStripStatusLabelQueryCommand";
            this.toolStripStatusLabelQueryCommand.Text = "OK: 0 ERR: 0 Очередь: 0";
            // 
            // toolStripStatusLabelZadanie
            // 
            this.toolStripStatusLabelZadanie.Name = "toolStripStatusLabelZadanie";
            this.toolStripStatusLabelZadanie.Text = "--";
            // 
            // toolStripProgressBarPostep
            // 
            this.toolStripProgressBarPostep.Name = "toolStripProgressBarPostep";
            this.toolStripProgressBarPostep.Size = new Size(200, 16);
            // 
            // toolStripStatusLabelPostep
            // 
            this.toolStripStatusLabelPostep.Name = "toolStripStatusLabelPostep";
            this.toolStripStatusLabelPostep.Text = "0%";
            // 
            // timerRefresh
            // 
            this.timerRefresh.Enabled = true;
            this.timerRefresh.Interval = 100;
            this.timerRefresh.Tick += new EventHandler(this.timerRefresh_Tick);
            // 
            // serialPort1
            // 
            // 
            // imageListIkony
            // 
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.plikToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.pomocToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1000, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // plikToolStripMenuItem
            // 
            this.plikToolStripMenuItem.Name = "plikToolStripMenuItem";
            this.plikToolStripMenuItem.Text = "Файл";
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.polskiToolStripMenuItem,
            this.englishToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Text = "Язык";
            // 
            // polskiToolStripMenuItem
            // 
            this.polskiToolStripMenuItem.Name = "polskiToolStripMenuItem";
            this.polskiToolStripMenuItem.Text = "Polski";
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Text = "English";
            // 
            // pomocToolStripMenuItem
            // 
            this.pomocToolStripMenuItem.Name = "pomocToolStripMenuItem";
            this.pomocToolStripMenuItem.Text = "Помощь";
            // 
            // imageListLanguage
            // 
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "NAND Lite!";
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBoxDevice.ResumeLayout(false);
            this.groupBoxDevice.PerformLayout();
            this.groupBoxDeviceSelect.ResumeLayout(false);
            this.groupBoxDeviceSelect.PerformLayout();
            this.groupBoxDeviceList.ResumeLayout(false);
            this.groupBoxDeviceList.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((ISupportInitialize)(this.dataGridViewDeviceList)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBoxMapControl.ResumeLayout(false);
            this.groupBoxMapControl.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupBoxMap.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxMap)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.groupBoxViewerFile.ResumeLayout(false);
            this.groupBoxViewerFile.PerformLayout();
            this.groupBoxControlFile.ResumeLayout(false);
            this.groupBoxControlFile.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownViewerTarget)).EndInit();
            ((ISupportInitialize)(this.numericUpDownViewerLUN)).EndInit();
            ((ISupportInitialize)(this.numericUpDownViewerBlock)).EndInit();
            ((ISupportInitialize)(this.numericUpDownViewerPage)).EndInit();
            this.groupBoxPageFile.ResumeLayout(false);
            this.contextMenuStripZawartoscPlik.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownReadDie)).EndInit();
            ((ISupportInitialize)(this.numericUpDownReadLUN)).EndInit();
            ((ISupportInitialize)(this.numericUpDownReadBlock)).EndInit();
            ((ISupportInitialize)(this.numericUpDownReadPageInBlock)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox19.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            ldr.ResourceLoader.load_resources(this);
        }
    }
}
