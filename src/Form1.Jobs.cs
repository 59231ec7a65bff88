/*
 * Jobs the form runs against a NAND chip whose geometry comes from onfi: reading the whole chip
 * into an image file, scanning an image for bad-block markers, blank pages and ECC mismatches,
 * moving bad blocks in a D5500 image and back, and uploading a report. The jobs share the address
 * fields NANDProcessTarget, NANDProcessLUN, NANDProcessBlock and NANDProcessPage, the byte
 * position NANDProcessPos, the size NANDProcessSize, the cancel flag NANDProcessCancel and the log
 * listNANDProcessLOG. The read and analysis jobs start the address at target 1, LUN 0, block 0,
 * page 0 and step it with NANDNastepnaStrona, so an image holds pages of data plus spare in
 * target, LUN, block, page order. Every job except the upload first logs a header with
 * NANDGenerujNaglowekLOG and ends by logging NANDGenerujStatystyki with its own start time.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1 : Form
    {
        /// <summary>
        /// Hex dump: offset, perLine bytes in hex, then the printable ones as ASCII.
        /// </summary>
        private string ConvertToHexView(byte[] buf, int offset, int length, int perLine)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length; i += perLine)
            {
                int n = Math.Min(perLine, length - i);
                sb.Append(i.ToString("X4")).Append("  ");
                // Missing bytes on a short last line are padded with three spaces each, so the
                // ASCII column starts at the same place on every line.
                for (int j = 0; j < perLine; j++)
                    sb.Append(j < n ? buf[offset + i + j].ToString("X2") + " " : "   ");
                sb.Append(" ");
                for (int j = 0; j < n; j++)
                {
                    byte b = buf[offset + i + j];
                    sb.Append((b >= 0x20 && b < 0x7F) ? (char)b : '.');
                }
                sb.Append("\n");
            }
            return sb.ToString();
        }

        private long RozmiarPamieci()
        {
            // The cast to long comes first, so the whole product is computed in 64 bits. Example:
            // 1 x 1 x 1024 x 64 x (2048+64) = 138,412,032 bytes.
            return (long)onfi.TargetCount * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
        }

        private string ObliczRozmiarPamieci()
        {
            // Divides by 2^20, so 138,412,032 bytes shows as "132 MB".
            return (RozmiarPamieci() / 1048576.0).ToString("0.##") + " MB";
        }

        private string ObliczRozmiarPamieciAll()
        {
            // The spaces in the format are literal group separators; unused leading # positions
            // leave a leading space, which Trim removes, e.g. "138 412 032".
            return RozmiarPamieci().ToString("### ### ### ##0").Trim();
        }

        private void NANDGenerujNaglowekLOG()
        {
            listNANDProcessLOG.Add("Память     \t: " + onfi.DeviceManufacturer + " " + onfi.DeviceModel);
            listNANDProcessLOG.Add("Организация\t: " + onfi.TargetCount + " x " + onfi.LUNCount + " x " + onfi.BlockPerLUN + " x " + onfi.PagesPerBlock +
                                   " x " + onfi.PageSizeBytes + "+" + onfi.SpareSizeBytes);
            listNANDProcessLOG.Add("Файл       \t: " + textBoxTransferFileRead.Text);
            listNANDProcessLOG.Add("Размер     \t: " + NANDProcessSize.ToString("### ### ### ##0").Trim() + " байтов");
        }

        private void NANDGenerujStatystyki(DateTime start)
        {
            // Uses wall-clock time since the job's start, so it covers the whole job including
            // waits.
            TimeSpan ts = DateTime.Now - start;
            listNANDProcessLOG.Add("Время      \t: " + ts.ToString(@"hh\:mm\:ss\.fff"));
            listNANDProcessLOG.Add("Обработано \t: " + NANDProcessPos.ToString("### ### ### ##0").Trim() + " байтов");
            // The 1 ms floor keeps a job that finishes at once from dividing by zero.
            listNANDProcessLOG.Add("Скорость   \t: " + (NANDProcessPos / 1024.0 / Math.Max(ts.TotalSeconds, 0.001)).ToString("0.0") + " КБ/с");
            listNANDProcessLOG.Add("Команды    \t: OK " + ss.listCommandDoneSuccess + ", ERR " + ss.listCommandDoneError);
        }

        /// <summary>
        /// Moves the job's address on by the pages, carrying page into block, block into LUN and
        /// LUN into target.
        /// </summary>
        private void NANDNastepnaStrona(int pages)
        {
            // Page resets to 0 instead of keeping any remainder, and each level carries by at most
            // one per call; with PagesPerBlock 64 a step of 16 goes 0, 16, 32, 48, then block + 1
            // and page 0.
            NANDProcessPage += pages;
            if (NANDProcessPage >= onfi.PagesPerBlock)
            {
                NANDProcessPage = 0;
                NANDProcessBlock++;
            }
            if (NANDProcessBlock >= onfi.BlockPerLUN)
            {
                NANDProcessBlock = 0;
                NANDProcessLUN++;
            }
            // NANDProcessTarget is 1-based while LUN, block and page are 0-based, so callers
            // detect the end when target exceeds onfi.TargetCount.
            if (NANDProcessLUN >= onfi.LUNCount)
            {
                NANDProcessLUN = 0;
                NANDProcessTarget++;
            }
        }

        /// <summary>
        /// Reads the whole chip 16 pages per command into the file, each page with its spare at
        /// its offset, recording read status and time in the map.
        /// </summary>
        private void NANDReadAll()
        {
            DateTime DateTimeProcess = DateTime.Now;
            int pageSize = onfi.PageSizeBytes + onfi.SpareSizeBytes;

            // FileMode.Create truncates an existing image; pages are placed by NANDProcessPos, not
            // appended.
            FileStream fs = new FileStream(textBoxTransferFileRead.Text, FileMode.Create);

            NANDProcessSize = RozmiarPamieci();
            listNANDProcessLOG.Add("Чтение памяти");
            NANDGenerujNaglowekLOG();

            // Target starts at 1 because the map is indexed with NANDProcessTarget - 1 below.
            NANDProcessTarget = 1;
            NANDProcessLUN = 0;
            NANDProcessBlock = 0;
            NANDProcessPage = 0;
            NANDProcessPos = 0;

            while (!NANDProcessCancel)
            {
                byte[] tartaddr = onfi.GetConfigAdressPage(NANDProcessLUN, NANDProcessBlock, NANDProcessPage);
                byte[] flashaddr = onfi.EncodeAdressPage(NANDProcessLUN, NANDProcessBlock, NANDProcessPage);

                // Frame: two command bytes, two target-config bytes, the encoded page address,
                // then the page length low byte first and the number of pages. Example: 2112 bytes
                // per page gives 0x40, 0x08.
                byte[] readgo = new byte[4 + flashaddr.Length + 3];
                readgo[0] = CommandProgrammer.CMD_NAND;
                readgo[1] = CommandProgrammer.CMD_NAND_READPAGE_BURST;
                readgo[2] = tartaddr[0];
                readgo[3] = tartaddr[1];
                flashaddr.CopyTo(readgo, 4);
                readgo[4 + flashaddr.Length + 0] = (byte)(pageSize % 256);
                readgo[4 + flashaddr.Length + 1] = (byte)(pageSize / 256);
                readgo[4 + flashaddr.Length + 2] = 16;                              //chunk

                CommandItem ci = new CommandItem(readgo);
                // The item goes onto the shared queue under its lock, and this thread then spins
                // until the item reports that its query has ended.
                ci.SetWaitToQuery();
                lock (ss.listCommandQuery) ss.listCommandQuery.Add(ci);
                while (!ci.GetQueryEnd()) ;
                // as in verify, a failed chunk is asked for again
                if (!ci.GetQuerySuccess())
                    continue;

                // Seeking to NANDProcessPos makes the file offset match the chip address of the
                // chunk's first page.
                fs.Position = NANDProcessPos;
                for (int i = 0; i < ci.dataIn.Count; i++)
                {
                    // Each reply buffer holds pageSize bytes of page data, then one status byte at
                    // pageSize and a 16-bit read time at pageSize + 1; only the page data goes to
                    // the file.
                    fs.Write(ci.dataIn[i], 0, pageSize);

                    // The 16 pages of a chunk are taken as consecutive pages of the same block, so
                    // NANDProcessPage + i must stay below PagesPerBlock.
                    NAND_Page p = map.target[NANDProcessTarget - 1].lun[NANDProcessLUN].block[NANDProcessBlock].page[NANDProcessPage + i];
                    p.readStatus = ci.dataIn[i][pageSize];
                    p.readTime = BitConverter.ToUInt16(ci.dataIn[i], pageSize + 1);
                    // Bit 0 of the status byte marks a failed page read; it is logged but the data
                    // is still written.
                    if ((p.readStatus & 0x01) > 0)
                    {
                        listNANDProcessLOG.Add("Error read page  : T:" + NANDProcessTarget + " L:" + NANDProcessLUN +
                                               " B:" + NANDProcessBlock.ToString("####0") + " P:" + (NANDProcessPage + i).ToString("###0"));
                    }
                }

                NANDNastepnaStrona(16);
                // Once the carry pushes the target past TargetCount the whole chip has been read,
                // and setting the cancel flag ends the loop.
                if (NANDProcessTarget > onfi.TargetCount)
                    NANDProcessCancel = true;

                // Position is recomputed from the new address rather than summed. Example with 64
                // pages of 2112 bytes, target 1, LUN 0, block 1, page 16: (1*64 + 16) * 2112 =
                // 168,960.
                NANDProcessPos = ((((long)(NANDProcessTarget - 1) * onfi.LUNCount + NANDProcessLUN) * onfi.BlockPerLUN + NANDProcessBlock) * onfi.PagesPerBlock + NANDProcessPage) * pageSize;
            }

            fs.Flush();
            fs.Close();

            // A position short of the chip size means the job was cancelled, so the bytes actually
            // read are logged instead of completion.
            if (NANDProcessPos < NANDProcessSize)
                listNANDProcessLOG.Add("Прочитано  \t: " + NANDProcessPos.ToString("### ### ### ##0").Trim() + " байтов");
            else
                listNANDProcessLOG.Add("Чтение завершено");

            NANDGenerujStatystyki(DateTimeProcess);
        }

        /// <summary>
        /// Walks the image page by page in the chip's order: blocks whose first page carries a
        /// bad-block marker (first spare byte not 0xFF), blank and written pages.
        /// </summary>
        private void ImageAnalyze()
        {
            DateTime DateTimeProcess = DateTime.Now;
            int pageSize = onfi.PageSizeBytes + onfi.SpareSizeBytes;
            byte[] page = new byte[pageSize];
            long blank = 0, written = 0, bad = 0;

            FileStream fs = new FileStream(textBoxTransferFileRead.Text, FileMode.Open, FileAccess.Read);

            NANDProcessSize = RozmiarPamieci();
            listNANDProcessLOG.Add("Анализ файла");
            NANDGenerujNaglowekLOG();
            // A size mismatch is only logged; the scan still runs until the file ends or the job
            // is cancelled.
            if (fs.Length != NANDProcessSize)
                listNANDProcessLOG.Add("Размер файла " + fs.Length.ToString("### ### ### ##0").Trim() + " байтов не совпадает с размером памяти");

            NANDProcessTarget = 1;
            NANDProcessLUN = 0;
            NANDProcessBlock = 0;
            NANDProcessPage = 0;
            NANDProcessPos = 0;

            // The file is read sequentially; the address fields only label log lines, and a
            // trailing partial page ends the loop unread.
            while (!NANDProcessCancel && fs.Read(page, 0, pageSize) == pageSize)
            {
                // Index PageSizeBytes is the first spare byte, and it is checked on page 0 of each
                // block only, so each bad block counts once.
                if (NANDProcessPage == 0 && page[onfi.PageSizeBytes] != 0xFF)
                {
                    bad++;
                    listNANDProcessLOG.Add("Bad block marker : T:" + NANDProcessTarget + " L:" + NANDProcessLUN + " B:" + NANDProcessBlock.ToString("####0"));
                }
                // A bad block's first page is also counted as blank or written, so the three
                // totals overlap.
                if (Array.TrueForAll(page, b => b == 0xFF))
                    blank++;
                else
                    written++;

                NANDProcessPos += pageSize;
                NANDNastepnaStrona(1);
            }
            fs.Close();

            // The processed byte count is logged only when cancelled; otherwise the whole file was
            // scanned.
            if (NANDProcessCancel)
                listNANDProcessLOG.Add("Проверено  \t: " + NANDProcessPos.ToString("### ### ### ##0").Trim() + " байтов");
            listNANDProcessLOG.Add("Плохих блоков     : " + bad);
            listNANDProcessLOG.Add("Пустых страниц    : " + blank);
            listNANDProcessLOG.Add("Записанных страниц: " + written);

            NANDGenerujStatystyki(DateTimeProcess);
        }

        /// <summary>
        /// Checks the ECC of each written page: 6 bytes per 512-byte sector of the data area, in
        /// sector order at the end of the spare area.
        /// </summary>
        private void ImageAnalyzeECC()
        {
            DateTime DateTimeProcess = DateTime.Now;
            int pageSize = onfi.PageSizeBytes + onfi.SpareSizeBytes;
            // Example with 2048 data and 64 spare bytes: 4 sectors, ECC from byte 2112 - 24 =
            // 2088, sector s at 2088 + 6s.
            int sectors = onfi.PageSizeBytes / 512;
            int eccPos = pageSize - 6 * sectors;
            byte[] page = new byte[pageSize];
            long written = 0, errPages = 0, errSectors = 0;

            FileStream fs = new FileStream(textBoxTransferFileRead.Text, FileMode.Open, FileAccess.Read);

            NANDProcessSize = RozmiarPamieci();
            listNANDProcessLOG.Add("Анализ ECC");
            NANDGenerujNaglowekLOG();

            NANDProcessTarget = 1;
            NANDProcessLUN = 0;
            NANDProcessBlock = 0;
            NANDProcessPage = 0;
            NANDProcessPos = 0;

            while (!NANDProcessCancel && fs.Read(page, 0, pageSize) == pageSize)
            {
                // Pages that are all 0xFF are skipped, so erased pages never report ECC errors.
                if (!Array.TrueForAll(page, b => b == 0xFF))
                {
                    written++;
                    bool pageErr = false;
                    for (int s = 0; s < sectors; s++)
                    {
                        byte[] ecc = ECC.Nand_ecc_sw6_512(page, s * 512);
                        for (int k = 0; k < ecc.Length; k++)
                        {
                            // The break stops at the first differing byte, so a sector is counted
                            // and logged once and the next sector is checked.
                            if (ecc[k] != page[eccPos + 6 * s + k])
                            {
                                errSectors++;
                                pageErr = true;
                                listNANDProcessLOG.Add("Error ECC page   : T:" + NANDProcessTarget + " L:" + NANDProcessLUN + " B:" + NANDProcessBlock.ToString("####0") +
                                                       " P:" + NANDProcessPage.ToString("###0") + " S:" + s);
                                break;
                            }
                        }
                    }
                    // A page with several bad sectors still adds one to errPages.
                    if (pageErr)
                        errPages++;
                }

                NANDProcessPos += pageSize;
                NANDNastepnaStrona(1);
            }
            fs.Close();

            listNANDProcessLOG.Add("Записанных страниц : " + written);
            listNANDProcessLOG.Add("Страниц с ошибкой ECC: " + errPages + " (секторов: " + errSectors + ")");

            NANDGenerujStatystyki(DateTimeProcess);
        }

        /// <summary>
        /// Copies the image into the file to program, moves its bad blocks (from the last erase)
        /// below the tables and writes both tables into the first page of their blocks.
        /// </summary>
        private void D5500_Prepare()
        {
            DateTime DateTimeProcess = DateTime.Now;
            int pageSize = onfi.PageSizeBytes + onfi.SpareSizeBytes;
            long blockSize = (long)onfi.PagesPerBlock * pageSize;

            NANDProcessSize = RozmiarPamieci();
            listNANDProcessLOG.Add("Подготовка файла D5500");
            NANDGenerujNaglowekLOG();

            // The read image is copied over any existing program file; only the copy is changed
            // afterwards.
            File.Copy(textBoxTransferFileRead.Text, textBoxTransferFileProgram.Text, true);
            FileStream fs = new FileStream(textBoxTransferFileProgram.Text, FileMode.Open);

            D5500 d5500 = new D5500(onfi.BlockPerLUN);
            // This call receives the open stream, bch, the table holder and the chip's bad-block
            // list; the tables written below are read from d5500 only after it returns.
            D5500_MakeBadBlockTable(fs, bch, d5500, onfi.listBadBlock);

            // Each table: (addr, replace) as Int32 little-endian pairs, the rest 0xFF
            foreach (BBT bbt in d5500.listBBT)
            {
                byte[] page = new byte[pageSize];
                // Unused table space stays 0xFF, which D5500_Repair reads as the end of the list.
                for (int i = 0; i < page.Length; i++)
                    page[i] = 0xFF;
                for (int i = 0; i < bbt.listBB.Count; i++)
                {
                    // BitConverter uses the machine's byte order; a page holds at most pageSize /
                    // 8 entries, e.g. 264 for 2112 bytes.
                    BitConverter.GetBytes(bbt.listBB[i].addr).CopyTo(page, 8 * i);
                    BitConverter.GetBytes(bbt.listBB[i].replace).CopyTo(page, 8 * i + 4);
                }
                // blockSize is long, so the offset is computed in 64 bits: block 10 with 64 pages
                // of 2112 bytes starts at 1,351,680. Only the block's first page is overwritten.
                fs.Seek(bbt.addr * blockSize, SeekOrigin.Begin);
                fs.Write(page, 0, page.Length);
                listNANDProcessLOG.Add("Таблица в блоке " + bbt.addr + ": " + bbt.listBB.Count);
            }

            // The copied file keeps its length, so NANDProcessPos reports its full size for the
            // statistics.
            NANDProcessPos = fs.Length;
            fs.Close();
            listNANDProcessLOG.Add("Файл подготовлен: " + textBoxTransferFileProgram.Text);

            NANDGenerujStatystyki(DateTimeProcess);
        }

        /// <summary>
        /// Undoes the preparation in the image: reads table 1 and copies each replacement block
        /// back to its bad block.
        /// </summary>
        private void D5500_Repair()
        {
            DateTime DateTimeProcess = DateTime.Now;
            int pageSize = onfi.PageSizeBytes + onfi.SpareSizeBytes;
            long blockSize = (long)onfi.PagesPerBlock * pageSize;

            NANDProcessSize = RozmiarPamieci();
            listNANDProcessLOG.Add("Восстановление файла D5500");
            NANDGenerujNaglowekLOG();

            // The read image is opened for writing and changed in place.
            FileStream fs = new FileStream(textBoxTransferFileRead.Text, FileMode.Open);
            D5500 d5500 = new D5500(onfi.BlockPerLUN);

            byte[] table = new byte[pageSize];
            // Only the first page of the block of listBBT[1] is read; that table drives the
            // copy-back.
            fs.Seek(d5500.listBBT[1].addr * blockSize, SeekOrigin.Begin);
            fs.Read(table, 0, table.Length);

            byte[] oneBlock = new byte[blockSize];
            // the table ends at the first 0xFF pair
            for (int i = 0; i + 8 <= table.Length && BitConverter.ToInt32(table, i) >= 0; i += 8)
            {
                int addr = BitConverter.ToInt32(table, i);
                int replace = BitConverter.ToInt32(table, i + 4);

                // The whole replacement block is read and written over the bad block's position in
                // the same file; the replacement block itself is left as it was.
                fs.Seek(replace * blockSize, SeekOrigin.Begin);
                fs.Read(oneBlock, 0, oneBlock.Length);
                fs.Seek(addr * blockSize, SeekOrigin.Begin);
                fs.Write(oneBlock, 0, oneBlock.Length);

                listNANDProcessLOG.Add("Move block. From: " + replace + " To: " + addr);
            }

            NANDProcessPos = fs.Length;
            fs.Close();

            NANDGenerujStatystyki(DateTimeProcess);
        }

        /// <summary>
        /// Uploads the bytes as a file; null when the server took it, else its reply or the error.
        /// </summary>
        private string SendFileToServer(byte[] data)
        {
            // Ticks in the name make each report file distinct; it lives only until the finally
            // block below.
            string filename = this.rootFolderCfg + "raport_" + DateTime.Now.Ticks + ".txt";
            try
            {
                File.WriteAllBytes(filename, data);
                WebClient webClient = new WebClient();
                // The temporary file is posted to uploadFile.php on cfg.serwer with cfg.id as a
                // query parameter, and the reply is decoded as UTF-8.
                string sResult = Encoding.UTF8.GetString(webClient.UploadFile(cfg.serwer + "uploadFile.php?id=" + cfg.id, "POST", filename));
                // IndexOf must return more than 0, so the marker counts only when some text
                // precedes it in the reply.
                if (sResult.IndexOf("Файл отправлен!") > 0)
                    return null;
                return sResult;
            }
            catch (Exception ex)
            {
                // Exceptions are not passed on; the caller gets the message as the result, just
                // like a server reply.
                return ex.Message;
            }
            finally
            {
                // Runs on success and on failure, so the report file does not stay in
                // rootFolderCfg.
                File.Delete(filename);
            }
        }
    }
}
