/*
 * Writes an image file into the NAND, 16 pages per programmer command, walking page, block, LUN
 * and target from target 1. Pages are read from the file in order, so the file layout must match
 * the walk, with each page stored as page plus spare bytes. Each command's reply holds one status
 * entry per page, which is stored in map and logged when bit 0 is set. A failed command or passing
 * the last target ends the loop, and the reached position decides the summary line.
 */
using System;
using System.Linq;
using System.IO;

using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1 : Form
    {
        private void NANDProgramAll()
        {
            DateTime DateTimeProcess = DateTime.Now;

            string programFilename = textBoxTransferFileRead.Text;

            // The file is opened from the path the write button put in textBoxTransferFileRead.
            // FileMode.Open throws if the file is missing, and BwNANDProcess_DoWork logs that.
            FileStream fs = new FileStream(programFilename, FileMode.Open);

            //Reading of all memory: Size
            NANDProcessSize = (long)onfi.TargetCount * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
            //Reading of all memory: In Progress
            listNANDProcessLOG.Add("Запись в память");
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
                readgo[0] = CommandProgrammer.CMD_NAND;       //1 page 16 chunk
                readgo[1] = CommandProgrammer.CMD_NAND_PROGRAMPAGEBURST;

                readgo[2] = tartaddr[0];
                readgo[3] = tartaddr[1];

                for (int i = 0; i < flashaddr.Length; i++)
                    readgo[4 + i] = flashaddr[i];

                // The page size with spare is sent low byte first, so 2112 bytes gives 64 and then
                // 8.
                readgo[4 + flashaddr.Length + 0] = (byte)((onfi.PageSizeBytes + onfi.SpareSizeBytes) % 256);                        //page size;
                readgo[4 + flashaddr.Length + 1] = (byte)((onfi.PageSizeBytes + onfi.SpareSizeBytes) / 256);

                if (onfi.PagesPerBlock > 0x100)
                    readgo[4 + flashaddr.Length + 2] = 0;
                else
                    readgo[4 + flashaddr.Length + 2] = (byte)onfi.PagesPerBlock;
                
                // This replaces the pages-per-block value just set, so every command carries 16
                // pages. That matches the 16 buffers added below and the 16 reply entries read
                // back.
                readgo[4 + flashaddr.Length + 2] = 16;                              //chunk chip
                
                //get data 16 block from file

                CommandItem ci = new CommandItem(readgo);
                
                // File reads carry on from where the previous command stopped, with no seek. For
                // 2048 + 64 byte pages, each command takes 16 × 2112 = 33792 bytes.
                for (int i = 0; i < 16; i++)
                {
                    byte[] blockData = new byte[(onfi.PageSizeBytes + onfi.SpareSizeBytes)];
                    fs.Read(blockData, 0, blockData.Length);
                    ci.dataOut.Add(blockData);
                }
                
                ci.SetWaitToQuery();

                lock (ss.listCommandQuery) ss.listCommandQuery.Add(ci);
                //wait execute
                while (!ci.GetQueryEnd()) ;
                if (ci.GetQuerySuccess())
                {
                    for (int i = 0; i < 16; i++)
                    {
                        // Each reply entry starts with the status byte, followed by a 16-bit write
                        // time. The page index is the chunk start plus i.
                        byte writeStatus = ci.dataIn[i][0];
                        int writeTime = BitConverter.ToUInt16(ci.dataIn[i], 1);

                        map.target[NANDProcessTarget - 1].lun[NANDProcessLUN].block[NANDProcessBlock].page[NANDProcessPage + i].writeTime = writeTime;
                        map.target[NANDProcessTarget - 1].lun[NANDProcessLUN].block[NANDProcessBlock].page[NANDProcessPage + i].writeStatus = writeStatus;

                        //Write Log
                        if ((writeStatus & 0x01) > 0)
                        {
                            listNANDProcessLOG.Add("Error program page: T:" + NANDProcessTarget + " L:" + NANDProcessLUN +
                                                                        " B:" + NANDProcessBlock.ToString("####0") + " P:" + (NANDProcessPage + i).ToString("###0"));
                        }
                    }

                    // A chunk byte of 0 counts as 256 pages. Since the byte is 16 here, a 64-page
                    // block takes 4 commands, at pages 0, 16, 32 and 48.
                    if (readgo[4 + flashaddr.Length + 2] == 0)
                        NANDProcessPage += 256;
                    else
                        NANDProcessPage += readgo[4 + flashaddr.Length + 2];

                    //go next adr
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
                    // Passing the last target sets NANDProcessCancel, which is how the loop ends
                    // after a full write.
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
                else
                    NANDProcessCancel = true;
            }

            fs.Flush();
            fs.Close();

            //Reading of all memory: Raport
            if (NANDProcessPos < NANDProcessSize)
            {
                // If the loop stopped early, the position is the start of the next unwritten
                // chunk, and it is reported as bytes written. After the last target it equals
                // NANDProcessSize.
                listNANDProcessLOG.Add("Записано    \t: " + NANDProcessPos.ToString("### ### ### ##0").Trim() + " байтов");
            }
            else
                listNANDProcessLOG.Add("Запись завершена");

            NANDGenerujStatystyki(DateTimeProcess);
        }
    }
}
