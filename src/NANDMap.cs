/*
 * Builds an in-memory map of the NAND array: targets hold LUNs, LUNs hold blocks, and blocks hold
 * pages. Each level is sized from the geometry fields that an ONFI object holds after Decode. Each
 * level's constructor creates its own children, so one NAND_Map constructor call allocates every
 * level, and every time and status starts at -1.
 */
using System.Collections.Generic;

namespace NANDLite
{
    public class NAND_Page
    {
        //Pour l'affichage des couleurs
        //Lorsque le temps passe sur la NAND*2 : mets le temps obtenu à cet effectteur (sert a carreler la map avec des couleurs)
        public int readTime;
        public int readStatus;
        public int writeTime;
        public int writeStatus;

        public NAND_Page(ONFI onfi)
        {
            // -1 marks a value not yet set. The ONFI argument is not read here.
            this.readTime = -1;
            this.readStatus = -1;
            this.writeTime = -1;
            this.writeStatus = -1;
        }
    }

    public class NAND_Block
    {
        public List<NAND_Page> page;
        public int eraseTime;
        public int eraseStatus;

        public NAND_Block(ONFI onfi)
        {
            this.eraseTime = -1;
            this.eraseStatus = -1;
            this.page = new List<NAND_Page>();
            for (int i = 0; i < onfi.PagesPerBlock; i++)
                page.Add(new NAND_Page(onfi));
        }
    }

    public class NAND_LUN
    {
        public List<NAND_Block> block;

        public NAND_LUN(ONFI onfi)
        {
            this.block = new List<NAND_Block>();
            for (int i = 0; i < onfi.BlockPerLUN; i++)
                block.Add(new NAND_Block(onfi));
        }
    }

    public class NAND_Target
    {
        public List<NAND_LUN> lun;

        public NAND_Target(ONFI onfi)
        {
            this.lun = new List<NAND_LUN>();
            for (int i = 0; i < onfi.LUNCount; i++)
                lun.Add(new NAND_LUN(onfi));
        }
    }

    public class NAND_Map
    {
        public List<NAND_Target> target;

        public NAND_Map(ONFI onfi)
        {
            // Counts are used as they stand, so zero or negative counts give empty lists. Example:
            // one target, one LUN, 1024 blocks and 64 pages per block create 65,536 page objects.
            this.target = new List<NAND_Target>();
            for (int i = 0; i < onfi.TargetCount; i++)
                target.Add(new NAND_Target(onfi));
        }
    }
}
