/*
 * Exercises report sending, chunked upload, download and debug log sending against
 * upload_server.py, and inspects the files under Magazyn directly. The settings object in the
 * form's "cfg" field supplies the server address, the id under which files are stored, and the
 * upload list. Tests that change it restore it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace NANDLite.Tests
{
    /// <summary>
    /// Report, upload, download and debug log against the upload server stand-in.
    /// </summary>
    [Collection("Okno")]
    public class SerwerTests
    {
        readonly Okno okno;

        public SerwerTests(Okno okno)
        {
            this.okno = okno;
        }

        Ustawienia Cfg
        {
            // Fetched through the UI thread, but its fields are then read from the test thread.
            get { return okno.Pole<Ustawienia>("cfg"); }
        }

        string[] Czesci()
        {
            // Every stored chunk under the server root, across all ids.
            return Directory.GetFiles(okno.Magazyn, "*.bin", SearchOption.AllDirectories);
        }

        void WyslijRaport(string mail)
        {
            // The report dialog's answer fills the mail box and clicks button2; it is queued
            // before the click that opens the dialog.
            okno.Dialog(f =>
            {
                ((TextBox)Okno.Pole(f, "textBoxMail")).Text = mail;
                ((Button)Okno.Pole(f, "button2")).PerformClick();
            });
            okno.Kliknij("buttonDeviceSendRaport_Click");
        }

        [Fact]
        public void ReportIsUploadedAndMailSavedOrTheFailureShown()
        {
            WyslijRaport("nowy@example.org");
            Assert.Equal("Отчет отправлен!", okno.Komunikaty.Last());
            // Reports are stored under files/<id>, and only files with a User_message: line are
            // kept.
            string[] raporty = Directory.GetFiles(okno.Magazyn + "files/" + Cfg.id).Select(File.ReadAllText).Where(t => t.Contains("User_message:")).ToArray();
            Assert.Contains(raporty, t => t.Contains("Mail: nowy@example.org") && t.Contains("NANDLite!\t: 1.0b1024.84L"));
            Assert.Equal("nowy@example.org", Cfg.mail);
            // The mail is also written to the settings file in the program's settings folder.
            Assert.Contains("<mail>nowy@example.org</mail>", File.ReadAllText(okno.UI(() => (string)Okno.Pole(okno.Form, "rootFolderCfg")) + "NandLite.cfg"));

            // the server stopped: nothing listens on the address
            TcpListener wolny = new TcpListener(IPAddress.Loopback, 0);
            // The OS picks a free port, which is released at once, so nothing listens at the new
            // address.
            wolny.Start();
            int port = ((IPEndPoint)wolny.LocalEndpoint).Port;
            wolny.Stop();
            string serwer = Cfg.serwer;
            // The address is restored in finally even if the assertions fail.
            okno.UI(() => Cfg.serwer = "http://127.0.0.1:" + port + "/NANDLite/");
            try
            {
                WyslijRaport("nowy@example.org");
                Assert.StartsWith("Raport NIE wysłany!\r\n", okno.Komunikaty.Last());
                Assert.True(okno.Komunikaty.Last().Length > "Raport NIE wysłany!\r\n".Length);
            }
            finally
            {
                okno.UI(() => Cfg.serwer = serwer);
            }
        }

        [Fact]
        public void UploadSendsMissingChunksOnceAndDownloadRestoresTheFile()
        {
            // 2 621 440 bytes; uploading this file must add three new chunk files.
            byte[] dane = new byte[2621440];
            new Random(4).NextBytes(dane);
            string plik = okno.Katalog + "duzy.bin";
            File.WriteAllBytes(plik, dane);
            int przed = Czesci().Length;

            okno.UI(() => okno.Pole<TabControl>("tabControl1").SelectedIndex = 3);
            okno.Plik(plik);
            okno.Kliknij("buttonFileTransferAddFile_Click");
            FileTransfer ft = okno.UI(() => Cfg.listFileTransfer.Last());
            Okno.Czekaj(() => ft.statusMsg == "Upload success!");
            Assert.Equal(przed + 3, Czesci().Length);
            // A row's subitems are path, size with spaced digit groups, id and status, found by
            // the transfer object stored in the row's Tag.
            Func<string[]> wiersz = () => okno.UI(() => okno.Pole<ListView>("listViewFileUpload").Items.Cast<ListViewItem>()
                .Where(i => i.Tag == ft).SelectMany(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)).ToArray());
            Okno.Czekaj(() => wiersz().Length == 5 && wiersz()[3] == "Upload success!");
            Assert.Equal(new[] { plik, "2 621 440", ft.id }, wiersz().Take(3));

            // added twice, listed once; sent again, no chunk is sent
            int lista = okno.UI(() => Cfg.listFileTransfer.Count);
            okno.Plik(plik);
            okno.Kliknij("buttonFileTransferAddFile_Click");
            Assert.Equal(lista, okno.UI(() => Cfg.listFileTransfer.Count));
            // Chunk write times taken before the resend must be unchanged afterwards, so no chunk
            // was stored again; statusCode is 0 right after the click and 2 when the resend has
            // finished.
            DateTime[] czasy = Czesci().Select(File.GetLastWriteTimeUtc).ToArray();
            okno.UI(() => okno.Pole<ListView>("listViewFileUpload").Items.Cast<ListViewItem>().First(i => i.Tag == ft).Selected = true);
            okno.Kliknij("buttonFileTransferResend_Click");
            Assert.Equal(0, ft.statusCode);
            Okno.Czekaj(() => ft.statusCode == 2);
            Assert.Equal(czasy, Czesci().Select(File.GetLastWriteTimeUtc).ToArray());

            // download from the hash list the upload wrote
            okno.Plik(okno.UI(() => (string)Okno.Pole(okno.Form, "rootFolderCfg")) + ft.id + ".txt");
            okno.Plik(okno.Katalog + "pobrany.bin");
            okno.Kliknij("label32_DoubleClick");
            FileTransfer pobrany = okno.UI(() => Cfg.listFileTransfer.Last());
            Okno.Czekaj(() => pobrany.statusMsg == "Download Success!");
            Assert.Equal(dane, File.ReadAllBytes(okno.Katalog + "pobrany.bin"));

            okno.UI(() => okno.Pole<ListView>("listViewFileUpload").Items.Cast<ListViewItem>().First(i => i.Tag == ft).Selected = true);
            okno.Kliknij("buttonFileTransferRemoveFromList_Click");
            Assert.DoesNotContain(ft, okno.UI(() => Cfg.listFileTransfer.ToArray()));
            Okno.Czekaj(() => wiersz().Length == 0);
        }

        [Fact]
        public void DebugLogIsSavedWithSettingsAndSentAtNextStart()
        {
            // A unique line, so files left by other runs cannot match.
            string linia = "debug " + Guid.NewGuid();
            okno.UI(() => Cfg.listDebugInfo.Add(linia));
            okno.Wywolaj("SaveConfig");
            string cfg = okno.UI(() => (string)Okno.Pole(okno.Form, "rootFolderCfg")) + "NandLite.cfg";
            Assert.Contains("<string>" + linia + "</string>", File.ReadAllText(cfg));

            string dom = okno.Katalog + "drugi/";
            Directory.CreateDirectory(dom + "NANDLite");
            File.Copy(cfg, dom + "NANDLite/NandLite.cfg", true);
            // A second program instance reads a copy of the settings, because XDG_CONFIG_HOME
            // moves Mono's ApplicationData folder; with the same id, its upload lands in the same
            // files/<id> folder.
            ProcessStartInfo psi = new ProcessStartInfo("mono", AppDomain.CurrentDomain.BaseDirectory + "NANDLite.exe");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = dom;
            Process program = Process.Start(psi);
            try
            {
                string pliki = okno.Magazyn + "files/" + Cfg.id;
                Okno.Czekaj(() => Directory.Exists(pliki) && Directory.GetFiles(pliki).Any(f => File.ReadAllText(f).Contains(linia)));
            }
            finally
            {
                // The second instance is killed whether or not its upload arrived.
                program.Kill();
            }
            // Cleared so later saves of the shared settings do not carry the line.
            okno.UI(() => Cfg.listDebugInfo.Clear());
        }
    }
}
