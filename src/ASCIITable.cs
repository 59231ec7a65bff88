namespace NANDLite
{

    /// <summary>
    /// Standard ASCII control bytes used for protocol framing and replies.
    /// </summary>
    public static class ASCIITable
    {
        public const byte SOH = 0x01;

        public const byte STX = 0x02;

        public const byte EOT = 0x04;

        public const byte ACK = 0x06;

        public const byte NAK = 0x15;

        public const byte CAN = 0x18;


    }

}
