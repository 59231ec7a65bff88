/*
 * Checks connection, chip identification, chip list selection, page view and firmware update
 * through Form1's handlers and the link object in its "ss" field, with programmer.py behind the
 * port. Tests that start the programmer with special options, or change the firmware, start it
 * again with no options before returning, so later tests see the default chip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NANDLite.Tests
{
    [Collection("Okno")]
    public class ProgramatorTests
    {
        readonly Okno okno;

        public ProgramatorTests(Okno okno)
        {
            this.okno = okno;
        }

        NANDLite Lacze
        {
            // Read through the UI thread on each access; members of the returned link are read
            // directly unless wrapped in UI.
            get { return okno.Pole<NANDLite>("ss"); }
        }

        [Fact]
        public void ConnectShowsVersionsAndCountersSecondClickCloses()
        {
            // Disconnecting first makes the connect click below open the port rather than close
            // it.
            okno.Rozlacz();
            okno.Polacz();
            Assert.Equal("NANDLite HW1.0", okno.Tekst("textBoxProgHW"));
            Assert.Equal("r0.9", okno.Tekst("textBoxProgSW"));
            Assert.Contains(okno.Port + " открыт", okno.Tekst("toolStripStatusLabel1"));
            // The status must match the link's own done counters and show an empty queue.
            Okno.Czekaj(() => okno.Tekst("toolStripStatusLabelQueryCommand") == "OK: " + Lacze.listCommandDoneSuccess + " ERR: " + Lacze.listCommandDoneError + " Очередь: 0");

            // A second click on the same handler closes the port.
            okno.Kliknij("buttonProgPortConnect_Click");
            Assert.False(Lacze.spProg.IsOpen);
            Okno.Czekaj(() => okno.Tekst("toolStripStatusLabel1").EndsWith(" закрыт"));
        }

        [Fact]
        public void ConnectToMissingPortGivesMessageAndQueuesNothing()
        {
            okno.Rozlacz();
            // The queue length before the attempt; a failed connect must not add to it.
            int kolejka = okno.UI(() => Lacze.listCommandQuery.Count);
            okno.UI(() => okno.Pole<ComboBox>("comboBoxProgPort").Text = okno.Katalog + "brak");
            okno.Kliknij("buttonProgPortConnect_Click");
            // The message box text recorded by Okno's dialog loop must name the missing path.
            Assert.Contains(okno.Katalog + "brak", okno.Komunikaty.Last());
            Assert.False(Lacze.spProg.IsOpen);
            Assert.Equal(kolejka, okno.UI(() => Lacze.listCommandQuery.Count));
        }

        [Fact]
        public void ReadIdFillsTreeAndDeviceFields()
        {
            okno.Programator("");
            okno.CzytajID();
            // The default chip's ID bytes as hex.
            Assert.Equal("A5 D1 00 95 40", okno.Tekst("textBoxDeviceID"));
            Assert.StartsWith("ONFI v", okno.UI(() => okno.Pole<TreeView>("treeViewDevice").Nodes[0].Text));
            Assert.Equal("SIMNAND-1", okno.Tekst("textBoxDeviceModel"));
            Assert.Equal("64", okno.Tekst("textBoxDeviceLUNSizeBlock"));
            Assert.Equal("2048+64", okno.Tekst("textBoxDevicePageSizeBytes"));
            Assert.Equal("--", okno.Tekst("comboBoxDeviceAlgorithm"));
            // 64 × 64 × 2112 = 8 650 752 bytes, and 8 650 752 / 1 048 576 = 8.25 MB.
            Assert.Equal("1 x 1 x 64 x 64 x 2048+64 = 8.25 MB", okno.Tekst("textBoxDeviceSelect"));
            Assert.Equal("Выбранная память: 8 650 752 байтов", okno.Tekst("groupBoxDeviceSelect"));

            // a reply whose checksum does not match is not taken
            okno.Programator("--noise");
            okno.UI(() => okno.Pole<TextBox>("textBoxDeviceID").Text = "");
            okno.Kliknij("buttonDeviceReadID_Click");
            Okno.Czekaj(() => okno.Tekst("textBoxDeviceID") != "");
            Assert.Equal("ERR", okno.Tekst("textBoxDeviceID"));
            okno.Programator("");
        }

        [Fact]
        public void ReadIdWithoutOnfiSaysSoAndKeepsFields()
        {
            okno.Programator("--no-onfi");
            // A list row picked before the read fills the fields, and those fields must survive a
            // read that finds no ONFI page.
            okno.Wiersz("K9F1G08U0D");
            okno.Kliknij("buttonDeviceReadID_Click");
            Okno.Czekaj(() => okno.UI(() => okno.Pole<TreeView>("treeViewDevice").Nodes.Count > 0 && okno.Pole<TreeView>("treeViewDevice").Nodes[0].Text == "ONFI Нет поддержки"));
            Assert.Equal("K9F1G08U0D", okno.Tekst("textBoxDeviceModel"));
            Assert.Equal("1024", okno.Tekst("textBoxDeviceLUNSizeBlock"));
            okno.Programator("");
        }

        [Fact]
        public void ListRowSetsFieldsAndFilterNarrowsAndRestores()
        {
            okno.Wiersz("K9F5608U0D");
            Assert.Equal("EC 75", okno.Tekst("textBoxDeviceID"));
            Assert.Equal("Samsung", okno.Tekst("textBoxDeviceManufacturer"));
            Assert.Equal("NAND12B", okno.Tekst("comboBoxDeviceAlgorithm"));
            Assert.Equal("512+16", okno.Tekst("textBoxDevicePageSizeBytes"));
            // 2048 blocks × 32 pages × 528 bytes = 34 603 008 bytes = 33 MB exactly; the viewer's
            // page limit of 32 matches the pages per block.
            Assert.Equal("1 x 1 x 2048 x 32 x 512+16 = 33 MB", okno.Tekst("textBoxDeviceSelect"));
            Assert.Equal(32, okno.UI(() => (int)okno.Pole<NumericUpDown>("numericUpDownViewerPage").Maximum));

            Func<string[]> widoczne = () => okno.UI(() => okno.Pole<DataGridView>("dataGridViewDeviceList").Rows.Cast<DataGridViewRow>()
                .Where(r => r.Visible).Select(r => r.Cells["Column2"].Value.ToString()).ToArray());
            // The filter leaves only the one matching row visible, and clearing it shows all 5
            // rows again.
            okno.UI(() => okno.Pole<TextBox>("textBoxDeviceFilter").Text = "hynix");
            Assert.Equal(new[] { "H27UBG8T2BTR" }, widoczne());
            okno.Kliknij("buttonDeviceFilterClear_Click");
            Assert.Equal(5, widoczne().Length);
        }

        [Fact]
        public void ReadPageShowsThatPageAndItsAddress()
        {
            okno.Programator("");
            okno.CzytajID();
            // 16 pages of block 3 programmed with their numbers, through the program's link
            ONFI onfi = okno.Pole<ONFI>("onfi");
            byte[] adres = onfi.EncodeAdressPage(0, 3, 0);
            // The encoded address sits between a fixed prefix and suffix, and 16 data pages are
            // attached to the command.
            byte[] cmd = new byte[] { 0x02, 0x07, 2, 2 }.Concat(adres).Concat(new byte[] { 0x40, 0x08, 16 }).ToArray();
            CommandItem ci = new CommandItem(cmd);
            for (int i = 0; i < 16; i++)
                ci.dataOut.Add(Enumerable.Repeat((byte)(0xA0 + i), 2112).ToArray());
            // Added under the queue's lock on the UI thread; the wait then polls the command's own
            // end flag.
            okno.UI(() => { lock (Lacze.listCommandQuery) Lacze.listCommandQuery.Add(ci); });
            Okno.Czekaj(() => ci.GetQueryEnd());

            okno.UI(() => okno.Pole<NumericUpDown>("numericUpDownReadBlock").Value = 3);
            okno.UI(() => okno.Pole<NumericUpDown>("numericUpDownReadPageInBlock").Value = 2);
            // 3 × 64 + 2 = 194 = 0xC2.
            Assert.Equal("00 00 C2 00", okno.Tekst("textBoxReadPage"));
            Okno.Czekaj(() => okno.Tekst("richTextBoxPageArea").StartsWith("0000  A2 A2"));
            string[] linie = okno.Tekst("richTextBoxPageArea").Split('\n');
            // At 16 bytes a line, 2112 / 16 = 132 lines, and the last line starts at 131 × 16 =
            // 0x830.
            Assert.StartsWith("0830  A2 A2 A2 A2", linie[131]);
            Assert.Equal(132, linie.Count(l => l.Length > 0));
        }

        [Fact]
        public void FirmwareUpdateLoadsTheImageAndDisablesTheButton()
        {
            okno.Programator("");
            // The update button is only clicked once it is enabled.
            Okno.Czekaj(() => okno.UI(() => okno.Pole<Button>("buttonAktualizujFW").Enabled));
            okno.Kliknij("buttonAktualizujFW_Click");
            Okno.Czekaj(() => okno.Tekst("textBoxProgSW") == "r1.0");
            // Done once the button is disabled and the link queue has drained.
            Okno.Czekaj(() => !okno.UI(() => okno.Pole<Button>("buttonAktualizujFW").Enabled) && okno.UI(() => Lacze.listCommandQuery.Count) == 0);
            Assert.Equal("Обновление прошивки: OK", okno.Tekst("toolStripStatusLabelZadanie"));
            okno.Programator("");
        }

        [Fact]
        public void FirmwareUpdateWithImageNotMatchingItsMd5Fails()
        {
            okno.Programator("");
            byte[] obraz = okno.Pole<byte[]>("bufor");
            byte[] zly = (byte[])obraz.Clone();
            // One byte of the firmware buffer is changed; the finally block puts the original
            // array back for the tests after.
            zly[0x100] = 0x00;
            okno.Ustaw("bufor", zly);
            try
            {
                okno.Kliknij("buttonAktualizujFW_Click");
                Okno.Czekaj(() => okno.Tekst("toolStripStatusLabelZadanie") == "Обновление прошивки: ошибка");
                Okno.Czekaj(() => okno.UI(() => okno.Pole<Button>("buttonAktualizujFW").Enabled));
                // A failed update leaves the old version.
                Assert.Equal("r0.9", okno.Tekst("textBoxProgSW"));
            }
            finally
            {
                okno.Ustaw("bufor", obraz);
            }
        }
    }
}
