/*
 * Main window of a NAND flash programmer tool, which also runs a chunked file exchange with a
 * configured server. The constructor loads settings and language XML, fills the serial-port,
 * device and change-log lists, and decodes a bundled Intel HEX image into a 128 KiB buffer. It
 * then starts a worker that first tries to send queued debug text to the server. After that the
 * worker loops forever, advancing each configured file transfer by its status code: 0 builds and
 * uploads a per-megabyte SHA-1 manifest, 1 uploads missing chunks, 10 checks that chunks exist on
 * the server, 11 downloads and verifies them. Controls keep a CommandItem in their Tag, so display
 * queries can be queued to the shared command list and the control re-enabled when the query ends.
 */
namespace NANDLite {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Deployment.Application;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.IO.Ports;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;

    public partial class Form1: Form {
      /// <summary>
      /// Settings object, replaced as a whole by ReadUstawienia and saved by WriteUstawienia; the
      /// background worker also reads it (server address, transfer list, debug log).
      /// </summary>
      private Ustawienia cfg;
      private Language lang;
      /// <summary>
      /// Per-user configuration folder; it always ends with a backslash, so file names are appended
      /// to it directly.
      /// </summary>
      private string rootFolderCfg;
      private List<CommandItem> ciList;
      /// <summary>
      /// Its listCommandQuery is the shared command queue; every method here that adds to it locks
      /// on the list first.
      /// </summary>
      private NANDLite ss;
      private ONFI onfi;
      private NAND_Map map;
      private Bitmap bmp;
      private Graphics g;
      private int krokRamki;
      /// <summary>
      /// Raw text lines of the HEX file, filled by ZaladujPlikHex and consumed by DekodujIntelHex.
      /// </summary>
      private List<string> plikHex;
      /// <summary>
      /// Decoded 0x20000-byte firmware image; OdczytajMD5 and OdczytajSW read fixed offsets near
      /// its end.
      /// </summary>
      private byte[] bufor;
      private BackgroundWorker bwNANDProcess;
      private bool NANDProcessCancel;
      private int NANDProcessMode;
      private int NANDProcessTarget;
      private int NANDProcessLUN;
      private int NANDProcessBlock;
      private int NANDProcessPage;
      private long NANDProcessSize;
      private long NANDProcessPos;
      private int NANDProcessMax;
      private List<string> listNANDProcessLOG;
      private BackgroundWorker bwFileTransfer;
      private BCH bch;
      private GroupBox groupBoxDeviceList;
      private TabControl tabControl1;
      private MenuStrip menuStrip1;
      private ToolStripMenuItem plikToolStripMenuItem;
      private ToolStripMenuItem pomocToolStripMenuItem;
      private StatusStrip statusStrip1;
      private ToolStripStatusLabel toolStripStatusLabel1;
      private ToolStripStatusLabel toolStripStatusLabelDevice;
      private TabPage tabPage3;
      private ToolStripProgressBar toolStripProgressBarPostep;
      private ToolStripStatusLabel toolStripStatusLabelZadanie;
      private ToolStripStatusLabel toolStripStatusLabelPostep;
      private Label label1;
      private TextBox textBoxDeviceID;
      private ImageList imageListIkony;
      private Label label4;
      private Label label3;
      private TextBox textBoxDeviceBlockSizePages;
      private TextBox textBoxDevicePageSizeBytes;
      private SerialPort serialPort1;
      private GroupBox groupBoxDevice;
      private GroupBox groupBox3;
      private Button buttonProgPortConnect;
      private Label label9;
      private ComboBox comboBoxProgPort;
      private System.Windows.Forms.Timer timerRefresh;
      private ToolStripStatusLabel toolStripStatusLabelQueryCommand;
      private DataGridView dataGridViewDeviceList;
      private GroupBox groupBox5;
      private Button buttonDeviceReadID;
      private Label label16;
      private Label label15;
      private TextBox textBoxProgSW;
      private TextBox textBoxProgHW;
      private Button buttonAktualizujFW;
      private TreeView treeViewDevice;
      private Label label17;
      private TextBox textBoxONFI;
      private System.Windows.Forms.Timer timer1;
      private ImageList imageListTreeView;
      private TextBox textBoxDeviceLUNSizeBlock;
      private Label label24;
      private Label label25;
      private TabPage tabPage2;
      private GroupBox groupBoxMap;
      private Panel panel1;
      private PictureBox pictureBoxMap;
      private GroupBox groupBox17;
      private Button buttonTransferZapiszPamiec;
      private Button buttonTransferKasujPamiec;
      private Button buttonTransferOdczytajPamiec;
      private Button buttonTransferSkanujPamiec;
      private Button buttonTransferAnuluj;
      private Button buttonTransferWeryfikujPamiec;
      private GroupBox groupBox18;
      private TabPage tabPage4;
      private TextBox textBoxCoNowego;
      private TextBox textBoxDeviceLUNCount;
      private Label label27;
      private Label label28;
      private TextBox textBoxDeviceTargetCount;
      private Label label26;
      private Label label2;
      private TextBox textBoxDeviceManufacturer;
      private TextBox textBoxDeviceModel;
      private Label label7;
      private Label label8;
      private TextBox textBoxDeviceTechnology;
      private Label label5;
      private RichTextBox richTextBoxTransferLOG;
      private TextBox textBoxTransferPostep;
      private ComboBox comboBoxDeviceAlgorithm;
      private Button buttonDeviceSendRaport;
      private GroupBox groupBox8;
      private Button buttonDeviceFilterClear;
      private TextBox textBoxDeviceFilter;
      private TabPage tabPage1;
      private GroupBox groupBoxViewerFile;
      private Button buttonViewerOpenFile;
      private TextBox textBoxViewerFile;
      private GroupBox groupBoxPageFile;
      private RichTextBox richTextBoxViewerFile;
      private GroupBox groupBoxDeviceSelect;
      private TextBox textBoxDeviceSelect;
      private GroupBox groupBox11;
      private Label label30;
      private NumericUpDown numericUpDownReadLUN;
      private TextBox textBoxReadPage;
      private Label label23;
      private Label label20;
      private Label label22;
      private NumericUpDown numericUpDownReadBlock;
      private NumericUpDown numericUpDownReadDie;
      private Label label21;
      private NumericUpDown numericUpDownReadPageInBlock;
      private GroupBox groupBox2;
      private RichTextBox richTextBoxPageArea;
      private GroupBox groupBoxControlFile;
      private Label label10;
      private Label label11;
      private Label label12;
      private Label label13;
      private Label label6;
      private NumericUpDown numericUpDownViewerLUN;
      private TextBox textBoxViewerStatus;
      private NumericUpDown numericUpDownViewerBlock;
      private NumericUpDown numericUpDownViewerTarget;
      private NumericUpDown numericUpDownViewerPage;
      private Label label14;
      private TextBox textBoxDeviceState;
      private Label label29;
      private GroupBox groupBox15;
      private Button buttonTransferOpenFile;
      private TextBox textBoxTransferFileProgram;
      private GroupBox groupBox14;
      private Button buttonTransferSaveFile;
      private TextBox textBoxTransferFileRead;
      private DataGridViewTextBoxColumn Column1;
      private DataGridViewTextBoxColumn Column2;
      private DataGridViewTextBoxColumn Column3;
      private DataGridViewTextBoxColumn Column4;
      private DataGridViewTextBoxColumn Column5;
      private DataGridViewTextBoxColumn Column6;
      private DataGridViewTextBoxColumn Column7;
      private DataGridViewTextBoxColumn Column8;
      private DataGridViewTextBoxColumn Column9;
      private DataGridViewTextBoxColumn Column10;
      private DataGridViewTextBoxColumn Column13;
      private DataGridViewTextBoxColumn Column11;
      private DataGridViewTextBoxColumn Column14;
      private TextBox textBoxDeviceECC;
      private Label label31;
      private ToolStripMenuItem languageToolStripMenuItem;
      private ToolStripMenuItem polskiToolStripMenuItem;
      private ToolStripMenuItem englishToolStripMenuItem;
      private ImageList imageListLanguage;
      private LinkLabel linkLabelDriverHW;
      private TabPage tabPage5;
      private GroupBox groupBox1;
      private ListView listViewFileUpload;
      private ColumnHeader columnHeader1;
      private ColumnHeader columnHeader2;
      private ColumnHeader columnHeader3;
      private ColumnHeader columnHeader4;
      private GroupBox groupBox19;
      private Button buttonFileTransferAddFile;
      private Button buttonFileTransferStop;
      private Button buttonFileTransferStart;
      private Button buttonFileTransferRemoveFromList;
      private ColumnHeader columnHeader5;
      private Label label32;
      private Button buttonFileTransferResend;
      private Button buttonAnalizujWsad;
      private Button buttonAnalizujD5500;
      private Label label18;
      private CheckBox checkBoxSendDebugInfo;
      private Button buttonImageAnalyzeECC;
      private ContextMenuStrip contextMenuStripZawartoscPlik;
      private ToolStripMenuItem zapiszStronęDoPlikuToolStripMenuItem;
      private ToolStripMenuItem wczytajStronęZPlikuToolStripMenuItem;
      private GroupBox groupBoxMapControl;
      private Button button1;
      private Label label19;
      private Button button2;
      private Button button8;
      private Button button3;
      private Button button6;
      private IContainer components = null;

      /// <summary>
      /// The call order matters. The menu must exist before GenerateMenuLanguage fills it.
      /// rootFolderCfg must be set before the settings path is built. The settings must be read
      /// before cfg.Language picks the language file.
      /// </summary>
      public Form1() {
        this.InitializeComponent();
        this.GenerateMenuLanguage();
        // Default settings; they remain in use if ReadUstawienia fails, because it replaces cfg
        // only after a successful deserialize.
        cfg = new Ustawienia();
        lang = new Language();
        SetupFolderCfg();
        ReadUstawienia(this.rootFolderCfg + "NandLite.cfg");
        ReadLanguage(Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + @"\Language\" + cfg.Language + ".lng");
        SetupLanguage();
        // Writing straight back creates the settings file on first run, and rewrites it from
        // defaults if it could not be read.
        WriteUstawienia(this.rootFolderCfg + "NandLite.cfg");
        checkBoxSendDebugInfo.Checked = cfg.sendDebugInfo;

        ciList = new List<CommandItem>();

        this.listNANDProcessLOG = new List<string>();
        NANDProcessCancel = true;
        ss = new NANDLite();
        onfi = new ONFI();
        UzupelnijListePortCOM();
        UzupelnijListDevice();
        UzupelnijChangeLog();
        this.Text = "NAND Lite! v" + GetVersion();
        // The HEX lines must be loaded before DekodujIntelHex, which parses plikHex.
        ZaladujPlikHex(Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + @"\Zasoby\NANDLite!_r1.0.hex");
        DekodujIntelHex();
        bwFileTransfer = new BackgroundWorker();
        bwFileTransfer.DoWork += new DoWorkEventHandler(this.BwFileTransfer_DoWork);
        // Started last, so cfg and rootFolderCfg are ready. DoWork never returns, so this worker
        // runs for the whole process lifetime.
        bwFileTransfer.RunWorkerAsync();
      }

      /// <summary>
      /// Background loop shared by all transfers. Each FileTransfer moves through status codes 0 to
      /// 1 to 2 for upload, or 10 to 11 to 12 for download. A step that fails leaves its code
      /// unchanged, so the same step is retried on the next pass.
      /// </summary>
      private void BwFileTransfer_DoWork(object sender, DoWorkEventArgs e) {
        try {
          // The count is taken up front, so debug entries added during the send survive. The first
          // debugLogCount entries are removed only when SendFileToServer returns null.
          int debugLogCount = cfg.listDebugInfo.Count;
          if (debugLogCount > 0) {
            string[] slist = cfg.listDebugInfo.GetRange(0, debugLogCount).ToArray();
            string sdebugInfo = string.Join("\r\n", slist);
            if (SendFileToServer(Encoding.UTF8.GetBytes(sdebugInfo)) == null) {
              cfg.listDebugInfo.RemoveRange(0, debugLogCount);
            }
          }
        } catch (Exception) {}
        // Each pass handles every transfer once. Codes with no case (such as 2 or 12) are finished
        // and skipped. An exception ends the pass early, then the loop sleeps 100 ms and starts
        // over.
        while (true) {
          try {
            foreach(FileTransfer ft in cfg.listFileTransfer) {
              switch (ft.statusCode) {
                  case 0:
                    FileTransfer_ComputeHash(ft);
                    break;
                  case 1:
                    FileTransfer_Upload(ft);
                    break;
                  case 10:
                    FileTransfer_CheckFileDownload(ft);
                    break;
                  case 11:
                    FileTransfer_FileDownload(ft);
                    break;
              }
            }
          } catch (Exception) {}
          Thread.Sleep(100);
        }
      }

      /// <summary>
      /// Asks the server's compute.php for the SHA-1 of a stored file. A reply such as "SHA1:ABCD"
      /// returns "ABCD", the text after the first colon. Any other reply, error or a 10 s timeout
      /// gives null, which callers count as a mismatch against a real hash.
      /// </summary>
      private string FileTransfer_CheckFileHash(string filename) {
        try {
          Uri webPage = new Uri(cfg.serwer + "compute.php?file=" + filename);
          HttpWebRequest http = (HttpWebRequest)WebRequest.Create(webPage);
          http.Timeout = 10000;
          HttpWebResponse sr = (HttpWebResponse)http.GetResponse();
          StreamReader source = new StreamReader(sr.GetResponseStream());
          string data = source.ReadToEnd();
          sr.Close();
          if (data.StartsWith("SHA1:", StringComparison.OrdinalIgnoreCase)) return data.Split(':')[1];
          return null;
        } catch (Exception) {
          return null;
        }
      }

      /// <summary>
      /// Stage 0 of an upload. The SHA-1 of the whole file becomes ft.id: 40 uppercase hex
      /// characters with the dashes removed. Next comes a manifest id.txt holding header lines,
      /// then one "offset;size;sha1" line per 1 MiB chunk. For a 2.5 MiB file the sizes are
      /// 1048576, 1048576 and 524288, at offsets 0, 1048576 and 2097152.
      /// </summary>
      private void FileTransfer_ComputeHash(FileTransfer ft) {
        FileStream fs = null;
        StreamWriter logHash = null;
        try {
          fs = new FileStream(ft.filename, FileMode.Open, FileAccess.Read);
          ft.statusMsg = "SHA1: FileSize= " + fs.Length.ToString("### ### ### ##0");
          SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
          ft.id = BitConverter.ToString(sha.ComputeHash(fs)).Replace("-", string.Empty);
          logHash = new StreamWriter(this.rootFolderCfg + ft.id + ".txt", false);
          logHash.WriteLine("Filename:" + ft.filename);
          logHash.WriteLine("Filesize:" + ft.size);
          logHash.WriteLine("CheckSum:" + "SHA1");
          // Hashing the whole file left the stream at its end, so it is rewound before the chunk
          // pass.
          fs.Position = 0;
          byte[] bufor = new byte[1024 * 1024];
          while (fs.Position < fs.Length) {
            long filepos = fs.Position;
            int size = fs.Read(bufor, 0, bufor.Length);
            SHA1CryptoServiceProvider sha1sum = new SHA1CryptoServiceProvider();
            string buforSha1 = BitConverter.ToString(sha1sum.ComputeHash(bufor, 0, size)).Replace("-", string.Empty);
            ft.statusMsg = "SHA1: " + filepos.ToString("### ### ### ##0") + "/" + fs.Length.ToString("### ### ### ##0");
            logHash.WriteLine(filepos.ToString() + ";" + size.ToString() + ";" + buforSha1);
            logHash.Flush();
          }
          fs.Close();
          logHash.Close();
          ft.statusMsg = "SHA1: UploadFileHash";
          WebClient webClient = new WebClient();
          // The manifest upload is tagged with cfg.id. Stage 1 starts only if the reply contains
          // the server's marker text; otherwise the code stays 0 and the whole file is hashed
          // again next pass.
          byte[] btResult = webClient.UploadFile(cfg.serwer + "uploadFile.php?id=" + cfg.id, "POST", this.rootFolderCfg + ft.id + ".txt");
          string sResult = Encoding.UTF8.GetString(btResult);
          if (sResult.IndexOf("Файл отправлен!") > 0) {
            ft.statusCode = 1;
            ft.statusMsg = "SHA1: Complete";
          } else {
            ft.statusCode = 0;
            ft.statusMsg = "SHA1: Error UploadFileHash";
          }
        } catch (Exception ex) {
          if (fs != null) fs.Close();
          if (logHash != null) logHash.Close();
          ft.statusMsg = "ERR: " + ex.Message;
        }
      }

      /// <summary>
      /// Stage 1 reads the file in the same 1 MiB chunks as the manifest, so chunk hashes match its
      /// lines. A chunk the server already holds with a matching hash is only reported; any other
      /// chunk is uploaded to uploadData.php.
      /// </summary>
      private void FileTransfer_Upload(FileTransfer ft) {
        FileStream fs = null;
        try {
          fs = new FileStream(ft.filename, FileMode.Open, FileAccess.Read);
          fs.Position = 0;
          byte[] bufor = new byte[1024 * 1024];
          // Cleared by any chunk that had to be sent, even one sent without error. The code then
          // stays 1, and only a later pass that finds every chunk already on the server moves it
          // to 2.
          bool success = true;
          while (fs.Position < fs.Length) {
            long filepos = fs.Position;
            int size = fs.Read(bufor, 0, bufor.Length);
            SHA1CryptoServiceProvider sha1sum = new SHA1CryptoServiceProvider();
            string buforSha1 = BitConverter.ToString(sha1sum.ComputeHash(bufor, 0, size)).Replace("-", string.Empty);
            WebClient webClient = new WebClient();
            if (buforSha1.Equals(FileTransfer_CheckFileHash(buforSha1 + ".bin"), StringComparison.OrdinalIgnoreCase)) {
              // filepos*1000/length/10 gives a percentage with one decimal; 3 MiB into a 4 MiB
              // file shows "75.0%".
              ft.statusMsg = "Check: " + (filepos * 1000f / fs.Length / 10f).ToString("0.0") + "%";
            } else {
              ft.statusMsg = "Upload: " + (filepos * 1000f / fs.Length / 10f).ToString("0.0") + "%";
              success = false;
              // OpenOrCreate followed by SetLength(0) truncates any leftover temp chunk of the
              // same name before the new bytes are written.
              FileStream fsBufor = new FileStream(this.rootFolderCfg + buforSha1 + ".bin", FileMode.OpenOrCreate);
              fsBufor.SetLength(0);
              fsBufor.Write(bufor, 0, size);
              fsBufor.Flush();
              fsBufor.Close();
              byte[] btResult = webClient.UploadFile(cfg.serwer + "uploadData.php", "POST", this.rootFolderCfg + buforSha1 + ".bin");
              File.Delete(this.rootFolderCfg + buforSha1 + ".bin");

              string sResult = Encoding.UTF8.GetString(btResult);
              // A failed chunk upload only changes the message; success is already false, so the
              // next pass checks this chunk again.
              if (sResult.IndexOf("Файл отправлен!") <= 0) {
                ft.statusMsg = "Upload: Error";
              }
            }
          }
          fs.Close();
          if (success) {
            ft.statusCode = 2;
            ft.statusMsg = "Upload success!";
          } else {
            ft.statusCode = 1;
            ft.statusMsg = "Upload check verify wait";
          }
        } catch (Exception ex) {
          if (fs != null) fs.Close();
          ft.statusMsg = "ERR: " + ex.Message;
        }
      }

      /// <summary>
      /// Stage 10 asks the server about every hash in listHash. The percentage uses i before the
      /// increment, so four hashes show 0, 25, 50 and 75 percent. The code moves to 11 only when
      /// none failed; an empty listHash also passes at once.
      /// </summary>
      private void FileTransfer_CheckFileDownload(FileTransfer ft) {
        int success = 0, err = 0;
        for (int i = 0; i < ft.listHash.Count; i++) {
          if (ft.listHash[i].Equals(FileTransfer_CheckFileHash(ft.listHash[i] + ".bin"), StringComparison.OrdinalIgnoreCase)) {
            success++;
          } else {
            err++;
          }
          ft.statusMsg = "Check download: " + (i * 1000f / ft.listHash.Count / 10f).ToString("0.0") + "% (Err: " + (err * 1000f / ft.listHash.Count / 10f).ToString("0.0") + "% )";
        }
        if (err == 0) {
          ft.statusCode++;
          ft.statusMsg = "Download file wait";
        }
      }

      /// <summary>
      /// Stage 11 rebuilds ft.filename from the chunks in listHash order, truncating it first. On
      /// any error the stream is closed and the code stays 11, so the next pass starts over and
      /// truncates the partial output.
      /// </summary>
      private void FileTransfer_FileDownload(FileTransfer ft) {
        ft.statusMsg = "Download file...";
        FileStream dst = null;
        try {
          dst = new FileStream(ft.filename, FileMode.OpenOrCreate);
          dst.SetLength(0);
          for (int i = 0; i < ft.listHash.Count; i++) {
            ft.statusMsg = "Download: " + (i * 1000f / ft.listHash.Count / 10f).ToString("0.0") + "% ";
            // The hash is checked before it is used to build the URL and the local temp path, so
            // only 40 hex characters reach either.
            if (!IsSha1Hex(ft.listHash[i])) throw new InvalidDataException("Invalid chunk hash: " + ft.listHash[i]);
            WebClient webClient = new WebClient();
            // Chunks live in two directory levels taken from the hash. For a hash starting "ABCD",
            // the URL is serwer + "AB/CD/ABCD….bin".
            string url = cfg.serwer + ft.listHash[i].Substring(0, 2) + "/" + ft.listHash[i].Substring(2, 2) + "/" + ft.listHash[i] + ".bin";
            webClient.DownloadFile(url, this.rootFolderCfg + ft.listHash[i] + ".bin");
            FileStream fsBufor = new FileStream(this.rootFolderCfg + ft.listHash[i] + ".bin", FileMode.Open);
            byte[] bufor = new byte[fsBufor.Length];
            fsBufor.Read(bufor, 0, bufor.Length);
            fsBufor.Close();
            File.Delete(this.rootFolderCfg + ft.listHash[i] + ".bin");
            SHA1CryptoServiceProvider sha1sum = new SHA1CryptoServiceProvider();
            string buforSha1 = BitConverter.ToString(sha1sum.ComputeHash(bufor, 0, bufor.Length)).Replace("-", string.Empty);
            // The downloaded bytes must hash to the listed value, ignoring case, before they are
            // appended; a mismatch aborts the whole download.
            if (!buforSha1.Equals(ft.listHash[i], StringComparison.OrdinalIgnoreCase)) throw new InvalidDataException("Checksum mismatch: " + ft.listHash[i]);
            dst.Write(bufor, 0, bufor.Length);
          }
          dst.Flush();
          dst.Close();
          ft.statusMsg = "Download Success!";
          ft.statusCode++;
        } catch (Exception downloadFileEx) {
          if (dst != null) dst.Close();
          ft.statusMsg = "ERR: DownloadFile: " + downloadFileEx.Message;
        }
      }

      /// <summary>
      /// True only for a non-null string of exactly 40 characters, each a hex digit in either case.
      /// </summary>
      private static bool IsSha1Hex(string s) {
        if (s == null || s.Length != 40) return false;
        foreach (char c in s) {
          if (!Uri.IsHexDigit(c)) return false;
        }
        return true;
      }

        public void SaveConfig() {
          WriteUstawienia(this.rootFolderCfg + "NandLite.cfg");
        }
        

        /// <summary>
        /// Adds one menu item per .lng file in the Language folder beside the executable. The item
        /// text is the file name without its extension, which menuLanguage_Click stores as
        /// cfg.Language and turns back into a path.
        /// </summary>
        public void GenerateMenuLanguage() {
          languageToolStripMenuItem.DropDownItems.Clear();
          DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + @"\Language");
          FileInfo[] languages = di.GetFiles("*.lng");
          foreach(FileInfo fi in languages) {
            languageToolStripMenuItem.DropDown.Items.Add(new ToolStripMenuItem(Path.GetFileNameWithoutExtension(fi.FullName), null, new EventHandler(this.menuLanguage_Click)));
          }
        }

        /// <summary>
        /// Applies the chosen language at once and saves it, so the next start loads the same file.
        /// </summary>
        private void menuLanguage_Click(System.Object sender, System.EventArgs e) {
          ToolStripMenuItem MenuItem = (ToolStripMenuItem)sender;
          cfg.Language = MenuItem.Text;
          ReadLanguage(Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + @"\Language\" + cfg.Language + ".lng");
          SetupLanguage();
          WriteUstawienia(this.rootFolderCfg + "NandLite.cfg");
        }

        /// <summary>
        /// Besides the File menu caption, bolds the language item whose text matches cfg.Language,
        /// ignoring case, and sets all other items to regular.
        /// </summary>
        public void SetupLanguage() {
          plikToolStripMenuItem.Text = lang.menu.plikToolStripMenuItem;
          foreach(ToolStripItem tsi in languageToolStripMenuItem.DropDownItems) {
            if (tsi.Text.Equals(cfg.Language, StringComparison.OrdinalIgnoreCase)) {
              tsi.Font = new Font(tsi.Font, FontStyle.Bold);
            } else {
              tsi.Font = new Font(tsi.Font, FontStyle.Regular);
            }
          }
        }

        /// <summary>
        /// Builds the per-user folder path under ApplicationData; CreateDirectory does nothing if
        /// the folder exists.
        /// </summary>
        public void SetupFolderCfg() {
          this.rootFolderCfg = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + "NANDLite" + @"\";
          Directory.CreateDirectory(this.rootFolderCfg);
        }

        #region RW_XML

        /// <summary>
        /// The root element name is set explicitly and must match the one WriteUstawienia writes.
        /// DTDs are prohibited and no resolver is used. Returns null on success, otherwise an error
        /// message; cfg is replaced only when deserializing succeeds.
        /// </summary>
        public string ReadUstawienia(string filename) {
          string szError = null;
          XmlRootAttribute root = new XmlRootAttribute();
          root.ElementName = "Параметры";
          root.IsNullable = true;
          XmlSerializer serializer = new XmlSerializer(typeof(Ustawienia), root);
          StreamReader reader = null;
          try {
            try {
              reader = new StreamReader(filename);
              XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
              cfg = (Ustawienia)serializer.Deserialize(xmlReader);
            } catch (Exception ex) {
              szError = "Aplikacja przy odczycie z pliku XML wygenerowała następujący wyjątek: " + ex.Message;
            }
          } finally {
            if (reader != null) reader.Dispose();
          }
          return szError;
        }

        /// <summary>
        /// Same pattern as ReadUstawienia, for the language file with its own root element name.
        /// lang keeps its previous value on failure.
        /// </summary>
        public string ReadLanguage(string filename) {
          string szError = null;
          XmlRootAttribute root = new XmlRootAttribute();
          root.ElementName = "Язык";
          root.IsNullable = true;
          XmlSerializer serializer = new XmlSerializer(typeof(Language), root);
          StreamReader reader = null;
          try {
            try {
              reader = new StreamReader(filename);
              XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
              lang = (Language)serializer.Deserialize(xmlReader);
            } catch (Exception ex) {
              szError = "Aplikacja przy odczycie z pliku XML wygenerowała następujący wyjątek: " + ex.Message;
            }
          } finally {
            if (reader != null) reader.Dispose();
          }
          return szError;
        }

        /// <summary>
        /// Overwrites the file with the current cfg. It returns an error message instead of
        /// throwing, and the writer is disposed either way.
        /// </summary>
        public string WriteUstawienia(string filename) {
          string szError = null;
          XmlRootAttribute root = new XmlRootAttribute();
          root.ElementName = "Параметры";
          root.IsNullable = true;
          XmlSerializer serializer = new XmlSerializer(typeof(Ustawienia), root);
          StreamWriter writer = null;
          try {
            try {
              writer = new StreamWriter(filename);
              serializer.Serialize(writer, cfg);
            } catch (Exception ex) {
              szError = "Aplikacja przy zapisywaniu do XML wygenerowała następujący wyjątek: " + ex.Message;
            }
          } finally {
            if (writer != null) writer.Dispose();
          }
          return szError;
        }

        /// <summary>
        /// Counterpart of ReadLanguage, serializing lang under the same root element name.
        /// </summary>
        public string WriteLanguage(string filename) {
          string szError = null;
          XmlRootAttribute root = new XmlRootAttribute();
          root.ElementName = "Язык";
          root.IsNullable = true;
          XmlSerializer serializer = new XmlSerializer(typeof(Language), root);
          StreamWriter writer = null;
          try {
            try {
              writer = new StreamWriter(filename);
              serializer.Serialize(writer, lang);
            } catch (Exception ex) {
              szError = "Aplikacja przy zapisywaniu do XML wygenerowała następujący wyjątek: " + ex.Message;
            }
          } finally {
            if (writer != null) writer.Dispose();
          }
          return szError;
        }
        #endregion


        /// <summary>
        /// Returns the deployment version when the app runs as a network-deployed ClickOnce
        /// install, otherwise a fixed built-in string.
        /// </summary>
        internal static string GetVersion() {
          if (ApplicationDeployment.IsNetworkDeployed) {
            return ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString();
          } else {
            return "1.0b1024.84L";
          }
        }

        private void UzupelnijListePortCOM() {
          comboBoxProgPort.Items.Clear();
          string[] listaPortowCOM = SerialPort.GetPortNames();
          comboBoxProgPort.Items.AddRange(listaPortowCOM);
        }

        /// <summary>
        /// The first CSV line is skipped as a header. Lines are split on ';', and only rows with
        /// more than five fields become grid rows. The group box title then shows the grid row
        /// count.
        /// </summary>
        private void UzupelnijListDevice() {
          string fileDevice = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + @"\Zasoby\device.csv";
          StreamReader sr = new StreamReader(fileDevice);
          sr.ReadLine();
          while (!sr.EndOfStream) {
            string[] line = sr.ReadLine().Split(';');
            if (line.Length > 5)dataGridViewDeviceList.Rows.Add(line);
          }
          sr.Close();
          groupBoxDeviceList.Text = "Список микросхем (" + dataGridViewDeviceList.Rows.Count + ")";
        }

        private void UzupelnijChangeLog() {
          string fileChangeLog = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + @"\Zasoby\Change.log";
          StreamReader sr = new StreamReader(fileChangeLog);
          textBoxCoNowego.Text = sr.ReadToEnd();
          sr.Close();
        }

        private void ZaladujPlikHex(string filename) {
          StreamReader sr = new StreamReader(filename);
          plikHex = new List<string>();
          while (!sr.EndOfStream) {
            plikHex.Add(sr.ReadLine());
          }
          sr.Close();
        }

        /// <summary>
        /// The buffer is filled with 0xFF, so bytes no record covers read as 0xFF. Each line has
        /// the form ":LLAAAATT…": LL is the byte count, AAAA the address and TT the record type.
        /// Type 0 writes the data bytes at baseAdr+adres; ":10010000…" puts 16 bytes at 0x0100.
        /// Type 1 (end of file) does not stop the loop. Type 2 sets baseAdr to its value shifted
        /// left by 4, so 0x1000 becomes 0x10000. Other record types are ignored.
        /// </summary>
        private void DekodujIntelHex() {
          bufor = new byte[0x20000];
          for (int i = 0; i < bufor.Length; i++) bufor[i] = 0xFF;
          int baseAdr = 0;
          for (int ln = 0; ln < plikHex.Count; ln++) {
            int bytes = Convert.ToInt32(plikHex[ln].Substring(1, 2), 16);
            int adres = Convert.ToInt32(plikHex[ln].Substring(3, 4), 16);
            int rekord = Convert.ToInt32(plikHex[ln].Substring(7, 2), 16);
            int suma = Convert.ToInt32(plikHex[ln].Substring(9 + (bytes * 2), 2), 16);
            switch (rekord) {
              case 0:
                for (int i = 0; i < bytes; i++) {
                  bufor[baseAdr + adres + i] = Convert.ToByte(plikHex[ln].Substring(9 + (i * 2), 2), 16);
                }
                break;
              case 1:
                break;
              case 2:
                adres = Convert.ToInt32(plikHex[ln].Substring(9, 4), 16);
                baseAdr = (adres << 4);
                break;
            }
          }
        }

        /// <summary>
        /// Renders the 16 bytes at 0x1FFF0 of the decoded image as 32 hex characters without
        /// dashes.
        /// </summary>
        private string OdczytajMD5() {
          return BitConverter.ToString(bufor, 0x1FFF0, 16).Replace("-", "");
        }

        /// <summary>
        /// Decodes the 16 bytes at 0x1FFD0 as UTF-8, trims whitespace, then strips NUL characters.
        /// </summary>
        private string OdczytajSW() {
          return Encoding.UTF8.GetString(bufor, 0x1FFD0, 16).Trim().Replace("\0", "");
        }

        /// <summary>
        /// Works in two calls. An enabled control is only disabled. On a later call, while it is
        /// still disabled, its stored CommandItem is reset and queued again. RefreshDisplay
        /// re-enables the control once that query ends, which starts the cycle again.
        /// </summary>
        public void UpdateDisplayReNew(Control control) {
          if (!control.Enabled) {
            if (control.Tag != null) {
              CommandItem ci = (CommandItem)control.Tag;
              ci.SetWaitToQuery();
              lock (ss.listCommandQuery) ss.listCommandQuery.Add(ci);
            }
          } else control.Enabled = false;
        }

        /// <summary>
        /// The first call creates the CommandItem and stores it in Tag. Later calls reuse it with
        /// the new request bytes, so each control has at most one item, though it can be queued
        /// again.
        /// </summary>
        public void UpdateDisplayStart(Control control, byte[] command) {
          if (control.Tag == null) {
            CommandItem ci = new CommandItem(command);
            ci.SetWaitToQuery();
            lock (ss.listCommandQuery) ss.listCommandQuery.Add(ci);
            control.Tag = ci;
          } else {
            CommandItem ci = (CommandItem)control.Tag;
            ci.request = command;
            ci.SetWaitToQuery();
            lock (ss.listCommandQuery) ss.listCommandQuery.Add(ci);
          }
        }

        /// <summary>
        /// Returns the control's item only after its query has ended, so callers never read a
        /// response still in progress; otherwise it returns null.
        /// </summary>
        public CommandItem GetDisplayCommandItem(Control control) {
          if (control.Tag == null) return null;
          CommandItem ci = (CommandItem)control.Tag;
          if (ci.GetQueryEnd()) {
            return ci;
          }
          return null;
        }

        /// <summary>
        /// Re-enables the control once its query ends. A control without a CommandItem in Tag is
        /// left untouched.
        /// </summary>
        public void RefreshDisplay(Control control) {
          if (control.Tag == null) return;
          CommandItem ci = (CommandItem)control.Tag;
          if (ci.GetQueryEnd()) {
            control.Enabled = true;
          }
        }
      }
    }
