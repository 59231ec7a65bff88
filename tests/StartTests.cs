/*
 * Checks what Form1 shows at startup and when switching language, that its settings file is
 * written, and that the map buttons draw and frame the map. It compares the form against resource
 * files next to the test binary and against the settings file in the application-data folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NANDLite.Tests
{
    [Collection("Okno")]
    public class StartTests
    {
        readonly Okno okno;

        public StartTests(Okno okno)
        {
            this.okno = okno;
        }

        static string Zasob(string nazwa)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nazwa);
        }

        static string PlikUstawien
        {
            // The same file Okno wrote the server address into before starting the form.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/NANDLite/NandLite.cfg"; }
        }

        [Fact]
        public void StartShowsChipListChangeLogLanguagesAndVersion()
        {
            // The count excludes the CSV header line.
            int wiersze = File.ReadAllLines(Zasob("Zasoby/device.csv")).Length - 1;
            Assert.Equal(wiersze, okno.UI(() => okno.Pole<DataGridView>("dataGridViewDeviceList").Rows.Count));
            Assert.Equal("Список микросхем (" + wiersze + ")", okno.Tekst("groupBoxDeviceList"));
            Assert.Equal(File.ReadAllText(Zasob("Zasoby/Change.log")), okno.Tekst("textBoxCoNowego"));
            Assert.Equal("NAND Lite! v1.0b1024.84L", okno.UI(() => okno.Form.Text));
            Assert.Equal(5, okno.UI(() => okno.Pole<TabControl>("tabControl1").TabPages.Count));
            // Sorted, so only the set of languages is checked, not their order in the menu.
            string[] jezyki = okno.UI(() => okno.Pole<ToolStripMenuItem>("languageToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).OrderBy(t => t).ToArray());
            Assert.Equal(new[] { "English", "Polish" }, jezyki);
            Assert.Contains("<id>" + okno.Pole<Ustawienia>("cfg").id + "</id>", File.ReadAllText(PlikUstawien));
        }

        [Fact]
        public void LanguageSwitchMarksItemRenamesMenuAndIsRemembered()
        {
            // The finally block switches back to Polish, so later tests see Polish texts.
            try
            {
                okno.UI(() =>
                {
                    ToolStripMenuItem english = okno.Pole<ToolStripMenuItem>("languageToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>().First(i => i.Text == "English");
                    english.PerformClick();
                });
                Assert.Equal("File", okno.Tekst("plikToolStripMenuItem"));
                // Bold marks the current language.
                Assert.True(okno.UI(() => okno.Pole<ToolStripMenuItem>("languageToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "English").Font.Bold));
                Assert.False(okno.UI(() => okno.Pole<ToolStripMenuItem>("languageToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Polish").Font.Bold));
                Assert.Contains("<Language>English</Language>", File.ReadAllText(PlikUstawien));
            }
            finally
            {
                okno.UI(() => okno.Pole<ToolStripMenuItem>("languageToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>().First(i => i.Text == "Polish").PerformClick());
            }
            Assert.Equal("Plik", okno.Tekst("plikToolStripMenuItem"));
        }

        [Fact]
        public void ClosingSavesTheSettings()
        {
            okno.UI(() => ((Ustawienia)Okno.Pole(okno.Form, "cfg")).mail = "test@example.org");
            // The closing handler is called directly, so the shared form stays open for the other
            // tests.
            okno.Wywolaj("Form1_FormClosing", null, null);
            Assert.Contains("<mail>test@example.org</mail>", File.ReadAllText(PlikUstawien));
        }

        [Fact]
        public void MapButtonsDrawAndTimerFramesTheMap()
        {
            okno.Kliknij("button6_Click");
            Bitmap bmp = okno.Pole<Bitmap>("bmp");
            Assert.Equal(new Size(504, 657), bmp.Size);
            // button6 draws a 504 × 657 bitmap and starts timer1; button2 shows that same bitmap
            // in the picture box.
            Assert.True(okno.Pole<Timer>("timer1").Enabled);
            okno.Kliknij("button2_Click");
            Assert.Same(bmp, okno.UI(() => okno.Pole<PictureBox>("pictureBoxMap").Image));
            // After a few timer steps the picture box height must equal the bitmap height; the
            // timer is then stopped so the shared form stays quiet.
            Okno.Czekaj(() => okno.Pole<int>("krokRamki") > 2);
            Assert.Equal(bmp.Height, okno.UI(() => okno.Pole<PictureBox>("pictureBoxMap").Height));
            okno.UI(() => okno.Pole<Timer>("timer1").Enabled = false);
        }
    }
}
