using System.Collections.Generic;

namespace NANDLite
{
    /// <summary>
    /// Bad-block tables of the D5500 layout: table 0 in the chip's last block, table 1 (the
    /// backup) in the block below it. Replacement blocks are taken below both.
    /// </summary>
    public class D5500
    {
        public List<BBT> listBBT;

        public D5500(int blockCount)
        {
            listBBT = new List<BBT>();
            listBBT.Add(new BBT(blockCount - 1));
            listBBT.Add(new BBT(blockCount - 2));
        }
    }

    /// <summary>
    /// One table: the block that holds it and its moves.
    /// </summary>
    public class BBT
    {
        public int addr;
        public List<BadBlock> listBB;

        public BBT(int _addr)
        {
            addr = _addr;
            listBB = new List<BadBlock>();
        }
    }

    /// <summary>
    /// A bad block and the block that holds its contents.
    /// </summary>
    public class BadBlock
    {
        public int addr;
        public int replace;
    }

    /// <summary>
    /// ECC settings handed to D5500_MakeBadBlockTable; it uses none of them.
    /// </summary>
    public class BCH
    {
    }
}
