/*
 * Drives the window through the shared Okno fixture, so that tests in the "Okno" collection share
 * one window. Each test picks a chip-list row with Wiersz, writes image files into okno.Katalog,
 * hands file names to the next dialogs with Plik, and calls handlers by name. The tests then read
 * control texts back. Job tests wait for the closing "Команды" line in the transfer log and match
 * log lines, while the expected offsets and counts follow from the page and block sizes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NANDLite.Tests
{
    /// <summary>
    /// Jobs on image files, with the geometry of a chip list row (K9F1G08U0D: 64 pages of
    /// 2048+64 bytes a block).
    /// </summary>
    [Collection("Okno")]
    public class ObrazTests
    {
        /// <summary>
        /// A page is 2048+64 = 2112 bytes, and a block is 64 × 2112 = 135 168 bytes.
        /// </summary>
        const int Strona = 2112, Blok = 64 * Strona;
        readonly Okno okno;

        public ObrazTests(Okno okno)
        {
            this.okno = okno;
        }

        string Log
        {
            get { return okno.Tekst("richTextBoxTransferLOG"); }
        }

        string[] Linie(string poczatek)
        {
            return Log.Split('\n').Where(l => l.StartsWith(poczatek)).ToArray();
        }

        void CzekajNaKoniec()
        {
            // Waits until the job's closing summary line reaches the log.
            Okno.Czekaj(() => Log.Contains("Команды"), 120);
        }

        void Ustaw(string nud, int wartosc)
        {
            // Controls are only touched inside okno.UI.
            okno.UI(() => okno.Pole<NumericUpDown>(nud).Value = wartosc);
        }

        string Obraz(string nazwa, byte[] dane)
        {
            File.WriteAllBytes(okno.Katalog + nazwa, dane);
            return okno.Katalog + nazwa;
        }

        [Fact]
        public void ViewerShowsPageAtItsOffsetWrapsAndSavesAndLoadsPages()
        {
            okno.Wiersz("K9F1G08U0D");
            // Every byte holds its page index mod 251, so each page has one value. Block 3, page 2
            // is page 194 = 0xC2, at offset 194 × 2112 = 409 728, and four blocks make 540 672
            // bytes.
            byte[] dane = new byte[4 * Blok];
            for (int i = 0; i < dane.Length; i++)
                dane[i] = (byte)(i / Strona % 251);
            okno.Plik(Obraz("podglad.bin", dane));
            okno.Kliknij("buttonViewerOpenFile_Click");
            Assert.EndsWith(" 540 672 байтов", okno.Tekst("groupBoxViewerFile"));

            Ustaw("numericUpDownViewerBlock", 3);
            Ustaw("numericUpDownViewerPage", 2);
            Assert.Equal("409 728", okno.Tekst("textBoxViewerStatus").Trim());
            Assert.StartsWith("0000  C2 C2 C2", okno.Tekst("richTextBoxViewerFile"));
            // Page 64 wraps to 0, giving B3 P0 at 192 × 2112 = 405 504. Page -1 wraps to 63. Block
            // 10 is beyond the four-block file, so the viewer shows "ERR File".
            Ustaw("numericUpDownViewerPage", 64);
            Assert.Equal(0, okno.UI(() => (int)okno.Pole<NumericUpDown>("numericUpDownViewerPage").Value));
            Assert.Equal("405 504", okno.Tekst("textBoxViewerStatus").Trim());
            Ustaw("numericUpDownViewerPage", -1);
            Assert.Equal(63, okno.UI(() => (int)okno.Pole<NumericUpDown>("numericUpDownViewerPage").Value));
            Ustaw("numericUpDownViewerBlock", 10);
            Assert.Equal("ERR File", okno.Tekst("textBoxViewerStatus"));

            // a small page (512+16) is shown too
            okno.Wiersz("K9F5608U0D");
            Ustaw("numericUpDownViewerBlock", 1);
            // Under the 512+16 geometry, 16 896 is 32 pages of 528 bytes.
            Assert.Equal("16 896", okno.Tekst("textBoxViewerStatus").Trim());
            okno.Wiersz("K9F1G08U0D");

            // save page (B3 P2), then load a page file into B1 P7
            Ustaw("numericUpDownViewerBlock", 3);
            Ustaw("numericUpDownViewerPage", 2);
            okno.Plik(okno.Katalog + "strona.bin");
            okno.Kliknij("zapiszStronęDoPlikuToolStripMenuItem_Click");
            // The saved file must equal the 2112 bytes at 409 728.
            Assert.Equal(dane.Skip(409728).Take(Strona).ToArray(), File.ReadAllBytes(okno.Katalog + "strona.bin"));

            Ustaw("numericUpDownViewerBlock", 1);
            Ustaw("numericUpDownViewerPage", 7);
            okno.Plik(Obraz("nowa.bin", Enumerable.Repeat((byte)0x5A, Strona).ToArray()));
            okno.Kliknij("wczytajStronęZPlikuToolStripMenuItem_Click");
            byte[] po = File.ReadAllBytes(okno.Katalog + "podglad.bin");
            Assert.Equal(dane.Length, po.Length);
            // B1 P7 is page 71, at 71 × 2112 = 149 952. Only that page changes, and the file keeps
            // its length.
            Assert.All(po.Skip(71 * Strona).Take(Strona), b => Assert.Equal(0x5A, b));
            Assert.Equal(dane.Take(71 * Strona), po.Take(71 * Strona));
            Assert.Equal("149 952", okno.Tekst("textBoxViewerStatus").Trim());
        }

        [Fact]
        public void AnalysisNamesMarkedBlocksCountsPagesAndReportsSize()
        {
            okno.Wiersz("K9F1G08U0D");
            // The image is eight blocks of 0xFF. Blocks 1 and 3 get seeded random data, with the
            // first spare byte of page 0 kept at 0xFF. Blocks 2 and 5 get 0x00 there, which is the
            // expected bad-block marker.
            byte[] dane = Enumerable.Repeat((byte)0xFF, 8 * Blok).ToArray();
            Random r = new Random(2);
            foreach (int b in new[] { 1, 3 })
            {
                byte[] blok = new byte[Blok];
                r.NextBytes(blok);
                blok[2048] = 0xFF;
                blok.CopyTo(dane, b * Blok);
            }
            dane[2 * Blok + 2048] = 0x00;
            dane[5 * Blok + 2048] = 0x00;
            okno.Plik(Obraz("analiza.bin", dane));
            okno.Kliknij("buttonAnalizujWsad_Click");
            CzekajNaKoniec();
            Assert.Equal(new[] { "Bad block marker : T:1 L:0 B:2", "Bad block marker : T:1 L:0 B:5" }, Linie("Bad block"));
            // There are 8 × 64 = 512 pages. The 128 pages of blocks 1 and 3 plus the two marked
            // pages give 130 written pages, leaving 382 empty. The 1 081 344 bytes of eight blocks
            // do not match the chip size.
            Assert.Contains("Пустых страниц    : 382\n", Log);
            Assert.Contains("Записанных страниц: 130\n", Log);
            Assert.Contains("Размер файла 1 081 344 байтов не совпадает с размером памяти", Log);
        }

        [Fact]
        public void EccAnalysisNamesJustThePagesWithBadSectors()
        {
            byte[] sektor = new byte[512];
            sektor[0] = 0x01;
            // The six-byte ECC routine is checked on a fixed sector before it is used to build the
            // image.
            Assert.Equal(new byte[] { 0xAA, 0xAA, 0xAB, 0xFF, 0xFF, 0xFF }, ECC.Nand_ecc_sw6_512(sektor, 0));

            okno.Wiersz("K9F1G08U0D");
            byte[] dane = Enumerable.Repeat((byte)0xFF, 2 * Blok).ToArray();
            Random r = new Random(3);
            // The image has 80 random pages with 0xFF spare areas. The ECC of each 512-byte sector
            // is stored at spare offset 40 + 6 × sector, and pages 64..79 fall in block 1.
            for (int p = 0; p < 80; p++)
            {
                byte[] strona = new byte[Strona];
                r.NextBytes(strona);
                for (int i = 2048; i < Strona; i++)
                    strona[i] = 0xFF;
                for (int s = 0; s < 4; s++)
                    ECC.Nand_ecc_sw6_512(strona, s * 512).CopyTo(strona, 2048 + 40 + 6 * s);
                strona.CopyTo(dane, p * Strona);
            }
            // One bit flips in page 3, sector 1, and one in page 70, sector 3. Page 70 is B1 P6,
            // so the expected result is two pages with two bad sectors in all.
            dane[3 * Strona + 512 + 7] ^= 0x10;
            dane[70 * Strona + 3 * 512 + 300] ^= 0x01;
            okno.Plik(Obraz("ecc.bin", dane));
            okno.Kliknij("buttonImageAnalyzeECC_Click");
            CzekajNaKoniec();
            Assert.Equal(new[] { "Error ECC page   : T:1 L:0 B:0 P:3 S:1", "Error ECC page   : T:1 L:0 B:1 P:6 S:3" }, Linie("Error"));
            Assert.Contains("Записанных страниц : 80", Log);
            Assert.Contains("Страниц с ошибкой ECC: 2 (секторов: 2)", Log);
        }

        [Fact]
        public void D5500PreparationRefusesThenMovesBadBlocksAndWritesBothTables()
        {
            // Two refusals come first: a chip of the wrong kind, and then the right chip with no
            // bad-block list yet.
            okno.Wiersz("K9F1G08U0D");
            okno.Kliknij("buttonPrepareFileD5500_Click");
            Assert.Equal("Выберите правильную память np. K9GAG08U0E", okno.Komunikaty.Last());
            okno.Wiersz("K9GAG08U0E");
            okno.UI(() => okno.Pole<ONFI>("onfi").listBadBlock = null);
            okno.Kliknij("buttonPrepareFileD5500_Click");
            Assert.Equal("Очистить память, чтобы получить список поврежденных блоков", okno.Komunikaty.Last());

            // The fixture's programmer is set to a 2076-block chip with pages of 8192+436 bytes
            // and bad blocks 5 and 998. The erase job fills onfi.listBadBlock from it.
            okno.Programator("--page 8192 --spare 436 --pages 128 --blocks 2076 --bad 5,998 --model K9GAG08U0E");
            okno.Kliknij("buttonTransferKasujPamiec_Click");
            CzekajNaKoniec();
            Assert.Equal(new List<int> { 5, 998 }, okno.Pole<ONFI>("onfi").listBadBlock);

            // A block is 128 pages of 8628 bytes, and source block i is filled with i + 1.
            const long blok = 128 * 8628;
            byte[] zrodlo = new byte[7 * blok];
            for (int i = 0; i < zrodlo.Length; i++)
                zrodlo[i] = (byte)(i / blok + 1);
            string wsad = Obraz("wsad.bin", zrodlo);
            okno.Plik(wsad);
            okno.Plik(okno.Katalog + "d5500.bin");
            okno.Kliknij("buttonPrepareFileD5500_Click");
            Okno.Czekaj(() => Log.Contains("Файл подготовлен"));
            // Bad blocks are moved to the end of the chip: 5 goes to 2073 and 998 to 2072.
            Assert.Equal(new[] { "Move block. From: 5 To: 2073", "Move block. From: 998 To: 2072" }, Linie("Move"));

            using (FileStream fs = new FileStream(okno.Katalog + "d5500.bin", FileMode.Open, FileAccess.Read))
            {
                Func<long, int, byte[]> czytaj = (adres, ile) => { byte[] b = new byte[ile]; fs.Seek(adres, SeekOrigin.Begin); fs.Read(b, 0, ile); return b; };
                // Block 2073 holds block 5's data (6), block 5 reads as zeros, and block 4 keeps
                // its 5s.
                Assert.All(czytaj(2073 * blok, (int)blok), b => Assert.Equal(6, b));
                Assert.All(czytaj(5 * blok, (int)blok), b => Assert.Equal(0, b));
                Assert.All(czytaj(4 * blok, (int)blok), b => Assert.Equal(5, b));
                // The table holds 32-bit little-endian pairs: 5 → 0x0819 = 2073 and 0x03E6 = 998 →
                // 0x0818 = 2072. It is padded with 0xFF to one page and written at the start of
                // blocks 2075 and 2074.
                byte[] tabela = new byte[] { 5, 0, 0, 0, 0x19, 8, 0, 0, 0xE6, 3, 0, 0, 0x18, 8, 0, 0 }.Concat(Enumerable.Repeat((byte)0xFF, 8628 - 16)).ToArray();
                Assert.Equal(tabela, czytaj(2075 * blok, 8628));
                Assert.Equal(tabela, czytaj(2074 * blok, 8628));
            }

            // no bad block: the tables stay empty
            okno.UI(() => okno.Pole<ONFI>("onfi").listBadBlock = new List<int>());
            okno.Plik(wsad);
            okno.Plik(okno.Katalog + "d5500_bez.bin");
            okno.Kliknij("buttonPrepareFileD5500_Click");
            Okno.Czekaj(() => Log.Contains("Файл подготовлен"));
            Assert.Contains("Нет плохих блоков в памяти", Log);
            Assert.DoesNotContain("Error", Log);
            // Clears the fixture's programmer options again.
            okno.Programator("");
        }
    }
}
