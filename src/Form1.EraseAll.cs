/*
 * Erases every block of the configured NAND geometry, one block per programmer command, walking
 * block, LUN and target from target 1. Each command is queued on ss.listCommandQuery and
 * busy-waited on. Its reply gives a status byte and an erase time, both stored in map, and a set
 * bit 0 adds the block number to onfi.listBadBlock. The loop ends when the walk passes the last
 * target, when a command fails, or when NANDProcessCancel is set elsewhere. The final position
 * decides which summary line is logged.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1 : Form
    {
        private void NANDEraseAll()
        {
            DateTime DateTimeProcess = DateTime.Now;

            //Reading of all memory: Size
            NANDProcessSize = (long)onfi.TargetCount * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
            //Reading of all memory: In Progress
            listNANDProcessLOG.Add("Стереть память");
            NANDGenerujNaglowekLOG();

            // The bad block list is rebuilt from scratch on each erase run, so results of an
            // earlier run do not carry over.
            if (onfi.listBadBlock == null)
                onfi.listBadBlock = new List<int>();
            else
                onfi.listBadBlock.Clear();

            //Start reading
            NANDProcessTarget = 1;
            NANDProcessLUN = 0;
            NANDProcessBlock = 0;
            NANDProcessPage = 0;
            NANDProcessPos = 0;

            // NANDProcessPage is never advanced here: erase addresses whole blocks, so the page
            // part of every address stays 0.
            while (!NANDProcessCancel)
            {
                //Find page/code
                byte[] tartaddr = onfi.GetConfigAdressPage(NANDProcessLUN, NANDProcessBlock, NANDProcessPage);
                byte[] flashaddr = onfi.EncodeAdressPage(NANDProcessLUN, NANDProcessBlock, NANDProcessPage);

                //prepare command
                byte[] readgo = new byte[4 + flashaddr.Length + 3];
                readgo[0] = CommandProgrammer.CMD_NAND;       //1 page 16 chunk
                readgo[1] = CommandProgrammer.CMD_NAND_ERASEBLOCK;

                readgo[2] = tartaddr[0];
                readgo[3] = tartaddr[1];

                for (int i = 0; i < flashaddr.Length; i++)
                    readgo[4 + i] = flashaddr[i];

                // The page size including spare goes out low byte first. For 2048 + 64 = 2112
                // bytes that is 64 and then 8, since 8 × 256 + 64 = 2112.
                readgo[4 + flashaddr.Length + 0] = (byte)((onfi.PageSizeBytes + onfi.SpareSizeBytes) % 256);                        //page size;
                readgo[4 + flashaddr.Length + 1] = (byte)((onfi.PageSizeBytes + onfi.SpareSizeBytes) / 256);

                if (onfi.PagesPerBlock > 0x100)
                    readgo[4 + flashaddr.Length + 2] = 0;
                else
                    readgo[4 + flashaddr.Length + 2] = (byte)onfi.PagesPerBlock;
                
                readgo[4 + flashaddr.Length + 2] = 16;                              //chunk chip
                
                CommandItem ci = new CommandItem(readgo);
                ci.SetWaitToQuery();

                lock (ss.listCommandQuery) ss.listCommandQuery.Add(ci);
                //wait execute
                while (!ci.GetQueryEnd()) ;
                if (ci.GetQuerySuccess())
                {
                    byte eraseStatus = ci.response[0];
                    // Reply layout: byte 0 is the status, and bytes 1 and 2 are read by
                    // BitConverter as an unsigned 16-bit erase time.
                    int eraseTime = BitConverter.ToUInt16(ci.response, 1);
                    
                    map.target[NANDProcessTarget-1].lun[NANDProcessLUN].block[NANDProcessBlock].eraseTime = eraseTime;
                    map.target[NANDProcessTarget-1].lun[NANDProcessLUN].block[NANDProcessBlock].eraseStatus = eraseStatus;

                    //Write Log
                    if ((eraseStatus & 0x01) > 0)
                    {
                        onfi.listBadBlock.Add(NANDProcessBlock);
                        listNANDProcessLOG.Add("Error erase block: T:" + NANDProcessTarget + " L:" + NANDProcessLUN +
                                                                    " B:" + NANDProcessBlock.ToString("####0") + " P:" + NANDProcessPage.ToString("###0"));
                    }

                    //go next adr
                    NANDProcessBlock ++;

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
                    // Passing the last target sets NANDProcessCancel, which is also how the loop
                    // exits after a full run.
                    if (NANDProcessTarget > onfi.TargetCount)
                    {
                        NANDProcessCancel = true;
                    }

                    //actualize image
                    NANDProcessPos = (long)(NANDProcessTarget - 1) * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    // The position is the byte offset of the next block in a flat image. With 64
                    // pages of 2112 bytes, moving to block 3 of LUN 0, target 1 gives 3 × 135168 =
                    // 405504. After the last target, LUN and block are 0 and target is TargetCount
                    // + 1, so it equals NANDProcessSize.
                    NANDProcessPos += (long)NANDProcessLUN * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    NANDProcessPos += (long)NANDProcessBlock * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                    NANDProcessPos += (long)NANDProcessPage * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                }
                else
                    NANDProcessCancel = true;
            }

            //Reading of all memory: Raport
            if (NANDProcessPos < NANDProcessSize)
            {
                // A position short of the full size means the loop stopped early, so the bytes
                // reached are reported instead of completion.
                listNANDProcessLOG.Add("Завершено   \t: " + NANDProcessPos.ToString("### ### ### ##0").Trim() + " байтов");
            }
            else
                listNANDProcessLOG.Add("Удаление завершено");

            NANDGenerujStatystyki(DateTimeProcess);
        }
    }
}
