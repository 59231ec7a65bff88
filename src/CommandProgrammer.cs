/*
 * Byte codes in two groups, each with a category constant (CMD_PROG and CMD_NAND) and its own
 * sub-command codes. Sub-command values restart at 0x01 in each group, so the same byte names a
 * different command depending on which category constant goes with it.
 */
namespace NANDLite
{
    public static class CommandProgrammer
    {
        public const byte CMD_PROG = 0x01;

        public const byte CMD_PROG_READHW = 0x01;
        public const byte CMD_PROG_READSW = 0x02;
        public const byte CMD_PROG_READSW_MD5 = 0x03;
        public const byte CMD_PROG_SWITCH_TO_BOOT = 0x04;
        public const byte CMD_PROG_FWLOAD = 0x05;


        public const byte CMD_NAND = 0x02;

        public const byte CMD_NAND_READID = 0x01;
        public const byte CMD_NAND_READ_EXTENDED_ID = 0x02;
        public const byte CMD_NAND_READ_ONFI = 0x03;
        public const byte CMD_NAND_READPAGE = 0x04;
        public const byte CMD_NAND_READPAGE_BURST = 0x05;
        public const byte CMD_NAND_PROGRAMPAGE = 0x06;
        public const byte CMD_NAND_PROGRAMPAGEBURST = 0x07;
        public const byte CMD_NAND_ERASEBLOCK = 0x08;
    }

}
