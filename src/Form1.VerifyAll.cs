/*
 * Reads the NAND back 16 pages per command and compares each page, spare bytes included, with the
 * same offset in the image file named in textBoxTransferFileRead. For every page it counts the
 * differing bits, stores the read status and time in map, and logs read errors and mismatches
 * separately. The walk runs page, block, LUN and target as in programming. It stops after the last
 * target or when NANDProcessCancel is set; a failed command does not end it.
 */
using System;
using System.Linq;
using System.IO;

using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1 : Form
    {
        private void NANDVerifyAll()
        {
            DateTime DateTimeProcess = DateTime.Now;

            string verifyFilename = textBoxTransferFileRead.Text;

            FileStream fs = new FileStream(verifyFilename, FileMode.Open);

            //Reading of all memory: Size
            NANDProcessSize = (long)onfi.TargetCount * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
            //Reading of all memory: In Progress
            listNANDProcessLOG.Add("Проверка содержимого памяти");
            NANDGenerujNaglowekLOG();

            //Start reading
            NANDProcessTarget = 1;
            NANDProcessLUN = 0;
            NANDProcessBlock = 0;
            NANDProcessPage = 0;
            NANDProcessPos = 0;

            while (!NANDProcessCancel)
            {
                //Find page/code
                byte[] tartaddr = onfi.GetConfigAdressPage(NANDProcessLUN, NANDProcessBlock, NANDProcessPage);
                byte[] flashaddr = onfi.EncodeAdressPage(NANDProcessLUN, NANDProcessBlock, NANDProcessPage);

                //prepare command
                byte[] readgo = new byte[4 + flashaddr.Length + 3];
                // This is a burst read; the chunk byte set below asks for 16 pages.
                readgo[0] = CommandProgrammer.CMD_NAND;       //TryRead 1 page from ADR
                readgo[1] = CommandProgrammer.CMD_NAND_READPAGE_BURST;

                readgo[2] = tartaddr[0];
                readgo[3] = tartaddr[1];

                for (int i = 0; i < flashaddr.Length; i++)
                    readgo[4 + i] = flashaddr[i];

                readgo[4 + flashaddr.Length + 0] = (byte)((onfi.PageSizeBytes + onfi.SpareSizeBytes) % 256);                        //page size;
                readgo[4 + flashaddr.Length + 1] = (byte)((onfi.PageSizeBytes + onfi.SpareSizeBytes) / 256);

                if (onfi.PagesPerBlock > 0x100)
                    readgo[4 + flashaddr.Length + 2] = 0;
                else
                    readgo[4 + flashaddr.Length + 2] = (byte)onfi.PagesPerBlock;
                
                // The chunk is fixed at 16 pages, replacing the value chosen above, so the reply
                // holds 16 entries.
                readgo[4 + flashaddr.Length + 2] = 16;                              //chunk
                
                CommandItem ci = new CommandItem(readgo);
                ci.SetWaitToQuery();

                lock (ss.listCommandQuery) ss.listCommandQuery.Add(ci);
                //wait execute
                while (!ci.GetQueryEnd()) ;
                // When the query fails, nothing advances, so the same chunk is requested again on
                // the next pass until cancelled.
                if (ci.GetQuerySuccess())
                {
                    //actualize image
                    NANDProcessPos = (long)(NANDProcessTarget - 1) * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    NANDProcessPos += (long)NANDProcessLUN * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    NANDProcessPos += (long)NANDProcessBlock * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    NANDProcessPos += (long)NANDProcessPage * (onfi.PageSizeBytes + onfi.SpareSizeBytes);

                    // The file is positioned at the byte offset of the chunk's first page, and the
                    // entries that follow are read from there in sequence.
                    fs.Position = NANDProcessPos;

                    for (int i = 0; i < ci.dataIn.Count; i++)
                    {
                        byte[] data = ci.dataIn[i];
                        // Each reply entry is the page with spare followed by 3 trailer bytes, so
                        // the file slice is the entry length minus 3.
                        byte[] file = new byte[ci.dataIn[i].Length - 3];

                        fs.Read(file, 0, file.Length);

                        int num_bit = 0;

                        // XOR leaves a 1 wherever the bits differ, and the inner loop counts those
                        // bits. For example, 0x5A read against 0x58 in the file gives 0x02, which
                        // is one bit.
                        for (int j = 0; j < file.Length; j++)
                        {
                            byte x = (byte)(file[j] ^ data[j]);

                            for (int k = 0; k < 8; k++)
                            {
                                if ((x % 2) == 1)
                                    num_bit++;

                                x >>= 1;
                            }
                        }

                        // The trailer is a status byte followed by a 16-bit read time. The time
                        // offset is page size plus spare plus 1, which equals Length - 2 for an
                        // entry of page plus 3 bytes.
                        byte readStatus = ci.dataIn[i][ci.dataIn[i].Length - 3];
                        int readTime = BitConverter.ToUInt16(ci.dataIn[i], ((onfi.PageSizeBytes + onfi.SpareSizeBytes) + 1));

                        map.target[NANDProcessTarget-1].lun[NANDProcessLUN].block[NANDProcessBlock].page[NANDProcessPage + i].readTime = readTime;
                        map.target[NANDProcessTarget - 1].lun[NANDProcessLUN].block[NANDProcessBlock].page[NANDProcessPage + i].readStatus = readStatus;

                        if ((readStatus & 0x01) > 0)
                        {
                            listNANDProcessLOG.Add("Error read page  : T:" + NANDProcessTarget + " L:" + NANDProcessLUN +
                                                                        " B:" + NANDProcessBlock.ToString("####0") + " P:" + (NANDProcessPage + i).ToString("###0"));
                        }
                        // Any differing bit counts as a verify error and is logged with the count.
                        // A read error and a verify error can both be logged for the same page.
                        if (num_bit > 0)
                        {
                            listNANDProcessLOG.Add("Error verify page: T:" + NANDProcessTarget + " L:" + NANDProcessLUN + 
                                                                        " B:" + NANDProcessBlock.ToString("####0") + " P:" + (NANDProcessPage + i).ToString("###0") + 
                                                                        " Count bit:" + num_bit);
                        }
                    }

                    // With the chunk byte fixed at 16, a 64-page block is checked in 4 commands.
                    if (readgo[4 + flashaddr.Length + 2] == 0)
                        NANDProcessPage += 256;
                    else
                        NANDProcessPage += readgo[4 + flashaddr.Length + 2];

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
                    if (NANDProcessLUN >= onfi.LUNCount)
                    {
                        NANDProcessLUN = 0;
                        NANDProcessTarget++;
                    }
                    // Passing the last target sets NANDProcessCancel, which ends the loop; the
                    // position computed next then equals NANDProcessSize.
                    if (NANDProcessTarget > onfi.TargetCount)
                    {
                        NANDProcessCancel = true;
                    }

                    //actualize image
                    NANDProcessPos = (long)(NANDProcessTarget - 1) * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    NANDProcessPos += (long)NANDProcessLUN * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    NANDProcessPos += (long)NANDProcessBlock * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    NANDProcessPos += (long)NANDProcessPage * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                }
            }

            fs.Flush();
            fs.Close();

            //Reading of all memory: Raport
            if (NANDProcessPos < NANDProcessSize)
            {
                // An early stop reports the start of the next unchecked chunk as the number of
                // bytes verified.
                listNANDProcessLOG.Add("Проверено\t: " + NANDProcessPos.ToString("### ### ### ##0").Trim() + " байтов");
            }
            else
                listNANDProcessLOG.Add("Проверка завершена");

            NANDGenerujStatystyki(DateTimeProcess);
        }
    }
}
