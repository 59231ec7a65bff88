namespace NANDLite
{
    /// <summary>
    /// CRC-32 of the frame trailers (zlib's polynomial 0xEDB88320), 4 bytes least significant
    /// first, as the programmer checks them.
    /// </summary>
    public class Crc32
    {
        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
            return System.IO.Hashing.Crc32.Hash(bytes);
        }
    }
}
