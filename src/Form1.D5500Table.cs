using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1 : Form
    {
        /// <summary>
        /// Generates the bad block table.
        /// Puts the data in BB0, and the backup of the entire BB0 into BB1.
        /// </summary>
        /// <param name="fs">The transfer fileStream.</param>
        /// <param name="bch">The BCH instance.</param>
        /// <param name="d5500">The D5500 info instance.</param>
        /// <param name="listBadBlock">The list of addresses.</param>
        void D5500_MakeBadBlockTable(FileStream fs, BCH bch, D5500 d5500, List<int> listBadBlock)
        {
            NANDProcessTarget = 1;
            NANDProcessLUN = 0;
            NANDProcessBlock = 0;
            NANDProcessPage = 0;

            listNANDProcessLOG.Add("Создание списка из поврежденных блоков");

            if (listBadBlock == null)
                listBadBlock = new List<int>();

            if (listBadBlock.Count > 0)
            {
                for (int i = 0; i < listBadBlock.Count; i++)
                {
                    listNANDProcessLOG.Add("Поврежденный блок: " + listBadBlock[i]);
                }
            }
            else
                listNANDProcessLOG.Add("Нет плохих блоков в памяти");

            // Sorting ensures bad blocks take replacement slots in ascending order, so the lowest
            // bad block gets the highest free address below the table.
            listBadBlock.Sort();
            // List.Remove drops only the first occurrence of 2073, so any duplicate of it stays in
            // the list.
            listBadBlock.Remove(2073);

            // A negative table address skips relocation entirely, but the backup copy below still
            // runs.
            if (d5500.listBBT[0].addr >= 0)
            {
                d5500.listBBT[0].listBB.Clear();
                // Replacements are taken counting down from two below the table block, skipping
                // any address that is itself bad. Example: table at 1000 and bad list {5, 998}
                // give 5 → 997 and 998 → 996.
                int moveAddr = d5500.listBBT[0].addr - 2;

                for (int i = 0; i < listBadBlock.Count; i++)
                {
                    while (listBadBlock.IndexOf(moveAddr) >= 0)
                        moveAddr--;

                    BadBlock bb = new BadBlock();
                    bb.addr = listBadBlock[i];
                    bb.replace = moveAddr;

                    d5500.listBBT[0].listBB.Add(bb);

                    // The size of a whole block including spare bytes.
                    // Example: 64 pages × (2048 + 64) = 135168 bytes.
                    int oneBlockSize = onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);

                    byte[] oneBlock = new byte[oneBlockSize];
                    //read old block (not good)
                    long adrh = d5500.listBBT[0].listBB[i].addr;
                        // The address is widened to long before multiplying so large block numbers
                        // do not overflow int.
                        adrh *= oneBlockSize;

                    fs.Seek(adrh, SeekOrigin.Begin);
                    fs.Read(oneBlock, 0, oneBlock.Length);

                    //write old block (not good) to new block (good)
                    adrh = d5500.listBBT[0].listBB[i].replace;
                        adrh *= oneBlockSize;

                    fs.Seek(adrh, SeekOrigin.Begin);
                    // The copy must come before the zero fill below, or zeros would be moved
                    // instead of the old contents.
                    fs.Write(oneBlock, 0, oneBlock.Length);

                    //erase old block
                    for (int j = 0; j < oneBlock.Length; j++)
                        oneBlock[j] = 0;

                    adrh = d5500.listBBT[0].listBB[i].addr;
                        adrh *= oneBlockSize;

                    fs.Seek(adrh, SeekOrigin.Begin);
                    fs.Write(oneBlock, 0, oneBlock.Length);

                    // Stepping down keeps the next bad block from reusing this slot.
                    moveAddr--;

                    listNANDProcessLOG.Add("Move block. From: " + d5500.listBBT[0].listBB[i].addr +
                                            " To: " + d5500.listBBT[0].listBB[i].replace);
                }
            }

            //add backup copy
            if (d5500.listBBT.Count > 1)
            {
                d5500.listBBT[1].listBB.Clear();

                for (int i = 0; i < d5500.listBBT[0].listBB.Count; i++)
                    d5500.listBBT[1].listBB.Add(d5500.listBBT[0].listBB[i]);
            }

            listNANDProcessLOG.Add("Список поврежденных блоков был завершен");
        }
    }
}
