/*
 * Runs whole-chip program, read, verify, erase and cancel jobs through Form1's handlers against
 * programmer.py, and judges them by the transfer log, the files written and the form's fields.
 * Each test starts the programmer again with its own options and reads the ID first, so the job
 * uses that chip's geometry. Then it waits for the job's closing statistics in the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace NANDLite.Tests
{
    /// <summary>
    /// Whole-chip jobs on the stand-in's default chip: 64 blocks of 64 pages of 2048+64 bytes.
    /// </summary>
    [Collection("Okno")]
    public class PamiecTests
    {
        /// <summary>
        /// 2048 + 64 = 2112 bytes a page; 64 blocks × 64 pages × 2112 = 8 650 752 bytes for the
        /// whole chip.
        /// </summary>
        const int Strona = 2112, Rozmiar = 64 * 64 * Strona;
        readonly Okno okno;

        public PamiecTests(Okno okno)
        {
            this.okno = okno;
        }

        string Log
        {
            // Read from the UI thread on each access; the waits and exact Error lists below assume
            // the log holds only the latest job, since after the erase job the 128 program errors
            // are counted without the two erase errors.
            get { return okno.Tekst("richTextBoxTransferLOG"); }
        }

        // Waits for the job's closing statistics
        void CzekajNaKoniec()
        {
            // 120 s instead of the default 60, because a whole-chip job needs longer.
            Okno.Czekaj(() => Log.Contains("Команды"), 120);
        }

        [Fact]
        public void ProgramThenReadBackGivesTheSameFile()
        {
            okno.Programator("");
            okno.CzytajID();
            byte[] dane = new byte[Rozmiar];
            // A seeded Random gives the same image on every run.
            new Random(1).NextBytes(dane);
            File.WriteAllBytes(okno.Katalog + "losowe.bin", dane);

            // The save dialog's answer is queued before the click that opens it.
            okno.Plik(okno.Katalog + "losowe.bin");
            okno.Kliknij("buttonTransferZapiszPamiec_Click");
            CzekajNaKoniec();
            Assert.Contains("Запись завершена", Log);
            Assert.DoesNotContain("Error", Log);

            okno.Plik(okno.Katalog + "odczyt.bin");
            okno.Kliknij("buttonTransferOdczytajPamiec_Click");
            CzekajNaKoniec();
            // The header must show the geometry found by the ID read: 1 LUN target, 64 blocks of
            // 64 pages of 2048+64 bytes.
            Assert.Contains("Чтение памяти\nПамять     \t: SIMULATED SIMNAND-1\nОрганизация\t: 1 x 1 x 64 x 64 x 2048+64", Log);
            Assert.Contains("Чтение завершено", Log);
            Assert.Equal(dane, File.ReadAllBytes(okno.Katalog + "odczyt.bin"));
            Okno.Czekaj(() => okno.Tekst("toolStripStatusLabelPostep") == "100%");
            // The finish line must also reach the settings' debug list.
            Assert.Contains("Чтение завершено", okno.UI(() => ((Ustawienia)Okno.Pole(okno.Form, "cfg")).listDebugInfo));

            // an image gone when the job starts is an error, not an empty file programmed
            string brak = okno.Katalog + "brak.bin";
            // The job is started by calling DoWork directly with mode 1 and a path that does not
            // exist; the assertion that follows checks the job created no file there.
            okno.UI(() => okno.Pole<TextBox>("textBoxTransferFileRead").Text = brak);
            okno.Ustaw("NANDProcessMode", 1);
            okno.Wywolaj("BwNANDProcess_DoWork", null, null);
            Assert.False(File.Exists(brak));
            Okno.Czekaj(() => Log.Contains("Error") && Log.Contains(brak));
        }

        [Fact]
        public void VerifyReportsExactlyTheDifferingPagesWithTheirBitCounts()
        {
            okno.Programator("");
            okno.CzytajID();
            // Verifying against all 0xFF passes on the freshly started chip, so that is what the
            // chip holds.
            byte[] obraz = Enumerable.Repeat((byte)0xFF, Rozmiar).ToArray();
            File.WriteAllBytes(okno.Katalog + "czysty.bin", obraz);
            okno.Plik(okno.Katalog + "czysty.bin");
            okno.Kliknij("buttonTransferWeryfikujPamiec_Click");
            CzekajNaKoniec();
            Assert.Contains("Проверка завершена", Log);
            Assert.DoesNotContain("Error", Log);

            // page (block 2, page 5): 3 bits; page (block 40, page 63): 1 bit in the spare area
            obraz[(2 * 64 + 5) * Strona + 100] = 0xF8;
            obraz[(40 * 64 + 63) * Strona + 2100] = 0x7F;
            File.WriteAllBytes(okno.Katalog + "bity.bin", obraz);
            okno.Plik(okno.Katalog + "bity.bin");
            okno.Kliknij("buttonTransferWeryfikujPamiec_Click");
            CzekajNaKoniec();
            string[] bledy = Log.Split('\n').Where(l => l.StartsWith("Error")).ToArray();
            Assert.Equal(new[] { "Error verify page: T:1 L:0 B:2 P:5 Count bit:3", "Error verify page: T:1 L:0 B:40 P:63 Count bit:1" }, bledy);
        }

        [Fact]
        public void EraseListsBadBlocksAndProgramFailsTheirPages()
        {
            // Blocks 0 and 17 are given to programmer.py as bad.
            okno.Programator("--bad 0,17");
            okno.CzytajID();
            okno.Kliknij("buttonTransferKasujPamiec_Click");
            CzekajNaKoniec();
            Assert.Contains("Удаление завершено", Log);
            string[] bledy = Log.Split('\n').Where(l => l.StartsWith("Error")).ToArray();
            Assert.Equal(new[] { "Error erase block: T:1 L:0 B:0 P:0", "Error erase block: T:1 L:0 B:17 P:0" }, bledy);
            // The ONFI object must also keep the erase failures as its bad block list.
            Assert.Equal(new List<int> { 0, 17 }, okno.Pole<ONFI>("onfi").listBadBlock);

            File.WriteAllBytes(okno.Katalog + "zera.bin", new byte[Rozmiar]);
            okno.Plik(okno.Katalog + "zera.bin");
            okno.Kliknij("buttonTransferZapiszPamiec_Click");
            CzekajNaKoniec();
            bledy = Log.Split('\n').Where(l => l.StartsWith("Error")).ToArray();
            // 2 bad blocks × 64 pages = 128 page program errors, and every error must name one of
            // those two blocks.
            Assert.Equal(128, bledy.Length);
            Assert.All(bledy, l => Assert.Matches(@"^Error program page: T:1 L:0 B:(0|17) P:\d+$", l));
        }

        [Fact]
        public void CancelStopsReadAndLogsHowFarItGot()
        {
            // 1024 blocks make a 138 412 032-byte read, long enough to cancel part way.
            okno.Programator("--blocks 1024");
            okno.CzytajID();
            okno.Plik(okno.Katalog + "przerwany.bin");
            okno.Kliknij("buttonTransferOdczytajPamiec_Click");
            // Waiting for the size line and a nonzero position makes the cancel arrive after the
            // transfer has started.
            Okno.Czekaj(() => Log.Contains("Размер") && okno.Pole<long>("NANDProcessPos") > 0);
            okno.Kliknij("buttonTransferAnuluj_Click");
            CzekajNaKoniec();
            // The byte count is printed with spaces between digit groups, which are removed before
            // parsing.
            long bajty = long.Parse(Regex.Match(Log, @"Прочитано  \t: ([\d ]+) байтов").Groups[1].Value.Replace(" ", ""));
            // Between one byte and one byte short of the whole chip, and equal to the size of the
            // file written.
            Assert.InRange(bajty, 1, 1024L * 64 * Strona - 1);
            Assert.Equal(bajty, new FileInfo(okno.Katalog + "przerwany.bin").Length);
        }
    }
}
