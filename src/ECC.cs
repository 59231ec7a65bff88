namespace NANDLite
{
    /// <summary>
    /// Software NAND Hamming ECC: 3 bytes for each 256 bytes (line parities LP7..LP0, LP15..LP8,
    /// then column parities CP5..CP0 with the two low bits set), each byte inverted, so blank
    /// data gives FF FF FF.
    /// </summary>
    public static class ECC
    {
        public static byte[] Nand_ecc_sw6_512(byte[] buf, int offset)
        {
            byte[] ecc = new byte[6];
            Nand_ecc_256(buf, offset, ecc, 0);
            Nand_ecc_256(buf, offset + 256, ecc, 3);
            return ecc;
        }

        static void Nand_ecc_256(byte[] buf, int offset, byte[] ecc, int pos)
        {
            int lp = 0;     // bit 2k: bytes whose index has bit k clear, bit 2k+1: set
            int col = 0;    // xor of all bytes; column parities are taken from it
            for (int i = 0; i < 256; i++)
            {
                byte b = buf[offset + i];
                col ^= b;
                if (Parzystosc(b) == 1)
                    for (int k = 0; k < 8; k++)
                        lp ^= 1 << (2 * k + ((i >> k) & 1));
            }

            int cp = (Parzystosc(col & 0x55) << 2) | (Parzystosc(col & 0xAA) << 3) |
                     (Parzystosc(col & 0x33) << 4) | (Parzystosc(col & 0xCC) << 5) |
                     (Parzystosc(col & 0x0F) << 6) | (Parzystosc(col & 0xF0) << 7);

            ecc[pos] = (byte)~lp;
            ecc[pos + 1] = (byte)~(lp >> 8);
            ecc[pos + 2] = (byte)~cp;
        }

        static int Parzystosc(int v)
        {
            int p = 0;
            for (; v != 0; v >>= 1)
                p ^= v & 1;
            return p;
        }
    }
}
