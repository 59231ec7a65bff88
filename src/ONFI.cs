/*
 * Decodes a NAND parameter page into a tree of display nodes and into geometry fields, then turns
 * those fields into page address bytes. Decode stores the buffer, labels the root with GetVersion
 * and, when CheckExist passes, calls the Reg methods in offset order. Reg032 and Reg044 set the
 * device strings, and Reg080 sets the page, block, LUN and cell counts. EncodeAdressPage and
 * GetConfigAdressPage read those counts and Algorithm, so their results depend on a prior Decode
 * whose signature check passed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace NANDLite
{
    public class ONFI
    {
        public string Version;
        public string DeviceManufacturer;
        public string DeviceModel;

        public int PageSizeBytes;
        public int SpareSizeBytes;
        public int PagesPerBlock;
        public int BlockPerLUN;
        public int LUNCount;
        public int TargetCount;
        public int ColumnAdressCycles;
        public int RowAdressCycles;
        public int BitsPerCell;
        public string Technology;
        public string Algorithm;
        public int ECC;

        public List<int> listBadBlock;

        /// <summary>
        /// Raw parameter page bytes kept by Decode. Every Reg method and both Get methods index
        /// into it directly, at offsets up to 115.
        /// </summary>
        public byte[] buf;
        /// <summary>
        /// Puts '--' into the device strings and Algorithm, and null into listBadBlock, before
        /// parsing, so these fields keep no values from an earlier call. The geometry fields are
        /// not reset, so they keep earlier values when the signature check fails.
        /// </summary>
        public TreeNode Decode(byte[] _buf)
        {
            listBadBlock = null;
            DeviceManufacturer = "--";
            DeviceModel = "--";
            Algorithm = "--";

            this.buf = _buf;
            Version = GetVersion();
            TreeNode node = new TreeNode(Version);
            node.ImageIndex = 0;

            if (!CheckExist())
            {
                node.ImageIndex = 0;
            }
            else
            {
                // Icon 1 marks a page that passed the signature check. Reg080 must run here for
                // the geometry fields used by the address methods to be set.
                node.ImageIndex = 1;
                node.Nodes.Add(Reg006());
                node.Nodes.Add(Reg008());
                node.Nodes.Add(Reg010());
                node.Nodes.Add(Reg012());
                node.Nodes.Add(Reg014());
                node.Nodes.Add(Reg032());
                node.Nodes.Add(Reg044());
                node.Nodes.Add(Reg064());
                node.Nodes.Add(Reg065());
                node.Nodes.Add(Reg080());
            }

            return node;
        }

        public string GetVersion()
        {
            // A buffer shorter than 256 bytes gets the read-error text before the signature is
            // checked, so GetVersion and CheckExist agree on short buffers.
            if (this.buf.Length < 256)
                return "ONFI Ошибка чтения";

            // The revision word is little-endian, with its high byte at offset 5. The tests run
            // from the highest bit down, so the newest revision flagged wins. Example: bytes 0x3E
            // and 0x00 at offsets 4 and 5 give ver 0x003E; bits 0x0200 to 0x0040 are clear, and
            // 0x0020 is the first one set, so the result is the v2.3 text.
            int ver = (this.buf[5] << 8) + this.buf[4];
            // A signature mismatch yields the not-supported text. A matching signature with none
            // of the bits from 0x0002 to 0x0200 set yields the read-error text.
            if ((this.buf[0] == 0x4F) && (this.buf[1] == 0x4E) && (this.buf[2] == 0x46) && (this.buf[3] == 0x49))
            {
                if ((ver & 0x0200) > 0)
                {
                    // Version 4.0
                    return "ONFI v4.0";
                }
                else if ((ver & 0x0100) > 0)
                {
                    // Version 3.2
                    return "ONFI v3.2";
                }
                else if ((ver & 0x0080) > 0)
                {
                    // Version 3.1
                    return "ONFI v3.1";
                }
                else if ((ver & 0x0040) > 0)
                {
                    // Version 3.0
                    return "ONFI v3.0";
                }
                else if ((ver & 0x0020) > 0)
                {
                    // Version 2.3
                    return "ONFI v2.3";
                }
                else if ((ver & 0x0010) > 0)
                {
                    // Version 2.2
                    return "ONFI v2.2";
                }
                else if ((ver & 0x0008) > 0)
                {
                    // Version 2.1
                    return "ONFI v2.1";
                }
                else if ((ver & 0x0004) > 0)
                {
                    // Version 2.0
                    return "ONFI v2.0";
                }
                else if ((ver & 0x0002) > 0)
                {
                    // Version 1.0
                    return "ONFI v1.0";
                }
                else
                    return "ONFI Ошибка чтения";
            }
            else return "ONFI Нет поддержки";
        }

        public bool CheckExist()
        {
            // Uses the same 256-byte minimum as GetVersion. Every offset the Reg methods read lies
            // below it, which is why Decode only calls them after this returns true.
            if (this.buf.Length < 256)
                return false;

            if ((this.buf[0] == 0x4F) && (this.buf[1] == 0x4E) && (this.buf[2] == 0x46) && (this.buf[3] == 0x49))
                return true;

            return false;
        }

        public string GetDeviceManufacturer()
        {
        // Has no length check: it reads offsets 32 to 43 directly, and Encoding.GetString throws
        // when buf is too short. Trim drops the space padding of the fixed-width field.
        return Encoding.ASCII.GetString(this.buf, 32, 12).Trim();
        }

        public string GetDeviceModel()
        {
            return Encoding.ASCII.GetString(this.buf, 44, 20).Trim();
        }

        /// <summary>
        /// Adresse successives :
        /// MINpos = Nombre LUN
        /// MAXpos = Nombre LUN + Nombre BLock LUN + Nombre Page BLock
        /// Commande 0x00 : [Nombre octets pages] + [Nombre de page par octet entier supérieur sur Nombre de bit recusivement sur nombre de LUN + Nombre de BLOCK + Nombre de PAGE]
        /// Commande 0xF2 : inutiles
        /// Commande 0x01 : adresse sur 1 octet de Nombre de page par block
        /// Commande 0x03 : adresse sur 1 octet de Nombre de page par block
        /// </summary>
        /// <param name="lun"></param>
        /// <param name="block"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public byte[] EncodeAdressPage(int lun, int block, int page)
        {
            // Column bytes are sized from the full page including spare; row bytes are sized from
            // the LUN, block and page bit counts. Example: 2048 + 64 = 2112 gives 12 bits and two
            // column bytes. 64 pages (6 bits), 1024 blocks (10 bits) and one LUN (0 bits) give 16
            // bits and two row bytes, so the array has four bytes.
            int bitsPageBlockLun = GetBits(this.PageSizeBytes + this.SpareSizeBytes);
            int bitsPageBlock = GetBits(this.PagesPerBlock);
            int bitsBlockLun = GetBits(this.BlockPerLUN);
            int bitsLun = GetBits(this.LUNCount);
            // A single LUN takes no address bits, even though GetBits(1) returns 1.
            if (LUNCount == 1)
                bitsLun = 0;

            // Données pages, block et lun
            int nbBitAddressPageBlockLun = bitsLun + bitsBlockLun + bitsPageBlock;

            // Ceiling division by 8. With zero bits, -1 / 8 truncates to 0, so at least one byte
            // is still produced.
            int nbOctetsPageBlockLun = ((nbBitAddressPageBlockLun - 1) / 8) + 1;
            int nbOctetsCommande = ((bitsPageBlockLun - 1) / 8) + 1;

            // These two algorithm names use one column byte whatever the page size. ToUpper makes
            // the match case-insensitive; a null Algorithm would throw here.
            if (this.Algorithm.ToUpper().Equals("NAND12B") || this.Algorithm.ToUpper().Equals("NAND13B"))
            {
                nbOctetsCommande = 1;
            }

            // Génération de la page
            byte[] adressPage = new byte[nbOctetsCommande + nbOctetsPageBlockLun];

            // Initialisation des valeurs de l'adresse de pages
            for (int i = 0; i < nbOctetsCommande; i++)
                adressPage[i] = 0x00;

            // Packs LUN, block and page into one integer, with the page in the low bits; the
            // column bytes stay zero, so the address points at the start of the page. Example with
            // the geometry above: LUN 0, block 3, page 5 gives (3 << 6) + 5 = 197, so the result
            // is 00 00 C5 00.
            int dataAddress = (lun << (bitsBlockLun + bitsPageBlock)) + (block << bitsPageBlock) + page;

            // Remplissage de l'adresse de pages
            byte[] bufData = BitConverter.GetBytes(dataAddress);
            // BitConverter.GetBytes follows the host byte order, so on little-endian hosts the
            // least significant address byte comes first.
            for (int i = 0; i < nbOctetsPageBlockLun; i++)
                adressPage[nbOctetsCommande + i] = bufData[i];

            return adressPage;
        }

        /// <summary>
        /// Adresse successives :
        /// MINpos = Nombre LUN
        /// MAXpos = Nombre LUN + Nombre BLock LUN + Nombre Page BLock
        /// Commande 0x00 : [Nombre octets pages] + [Nombre de page par octet entier supérieur sur Nombre de bit recusivement sur nombre de LUN + Nombre de BLOCK + Nombre de PAGE]
        /// Commande 0xF2 : inutiles
        /// Commande 0x01 : adresse sur 1 octet de Nombre de page par block
        /// Commande 0x03 : adresse sur 1 octet de Nombre de page par block
        /// </summary>
        /// <param name="lun"></param>
        /// <param name="block"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public byte[] GetConfigAdressPage(int lun, int block, int page)
        {
            // Repeats the sizing steps of EncodeAdressPage exactly and returns only the two byte
            // counts, column count first; with the example geometry it returns 2 and 2. If one
            // method's sizing changes, the other must change with it, or the counts will not match
            // the address arrays.
            int bitsPageBlockLun = GetBits(this.PageSizeBytes + this.SpareSizeBytes);
            int bitsPageBlock = GetBits(this.PagesPerBlock);
            int bitsBlockLun = GetBits(this.BlockPerLUN);
            int bitsLun = GetBits(this.LUNCount);
            if (LUNCount == 1)
                bitsLun = 0;

            // Données pages, block et lun
            int nbBitAddressPageBlockLun = bitsLun + bitsBlockLun + bitsPageBlock;

            int nbOctetsPageBlockLun = ((nbBitAddressPageBlockLun - 1) / 8) + 1;
            int nbOctetsCommande = ((bitsPageBlockLun - 1) / 8) + 1;

            if (this.Algorithm.ToUpper().Equals("NAND12B") || this.Algorithm.ToUpper().Equals("NAND13B"))
            {
                nbOctetsCommande = 1;
            }

            byte[] data = new byte[2];
            data[0] = (byte)nbOctetsCommande;
            data[1] = (byte)nbOctetsPageBlockLun;

            return data;
        }

        /// <summary>
        /// Returns the smallest number of bits that can index value items, i.e. the ceiling of
        /// log2, except that 1 gives 1 rather than 0. Only values from 1 to 131072 are covered;
        /// zero, negatives and larger values return 0, which gives that field no address bits.
        /// Example: 2112 lies in 2049..4096, so it gives 12.
        /// </summary>
        private int GetBits(int value)
        {
            if ((value > 0) && (value <= 2))
                return 1;
            else if ((value > 2) && (value <= 4))
                return 2;
            else if ((value > 4) && (value <= 8))
                return 3;
            else if ((value > 8) && (value <= 16))
                return 4;
            else if ((value > 16) && (value <= 32))
                return 5;
            else if ((value > 32) && (value <= 64))
                return 6;
            else if ((value > 64) && (value <= 128))
                return 7;
            else if ((value > 128) && (value <= 256))
                return 8;
            else if ((value > 256) && (value <= 512))
                return 9;
            else if ((value > 512) && (value <= 1024))
                return 10;
            else if ((value > 1024) && (value <= 2048))
                return 11;
            else if ((value > 2048) && (value <= 4096))
                return 12;
            else if ((value > 4096) && (value <= 8192))
                return 13;
            else if ((value > 8192) && (value <= 16384))
                return 14;
            else if ((value > 16384) && (value <= 32768))
                return 15;
            else if ((value > 32768) && (value <= 65536))
                return 16;
            else if ((value > 65536) && (value <= 131072))
                return 17;

            return 0;
        }

        public TreeNode Reg006()
        {
            TreeNode node = new TreeNode("Features supported");
            node.ImageIndex = 1;
            // Offsets 6 and 7 form a little-endian word. Each CheckFlag child tests one bit, and
            // the group icon drops to 0 only when no bit is set.
            int ver = (buf[7] << 8) + buf[6];
            if(ver == 0)
                node.ImageIndex = 0;

            node.Nodes.Add(CheckFlag(ver, 0, "supports 16-bit data bus width"));
            node.Nodes.Add(CheckFlag(ver, 1, "supports multiple LUN operations"));
            node.Nodes.Add(CheckFlag(ver, 2, "supports non-sequential page programming"));
            node.Nodes.Add(CheckFlag(ver, 3, "supports multi-plane program and erase operations"));
            node.Nodes.Add(CheckFlag(ver, 4, "supports odd to even page Copyback"));
            node.Nodes.Add(CheckFlag(ver, 5, "supports NV-DDR"));
            node.Nodes.Add(CheckFlag(ver, 6, "supports multi-plane read operations"));
            node.Nodes.Add(CheckFlag(ver, 7, "supports extended parameter page"));
            node.Nodes.Add(CheckFlag(ver, 8, "supports program page register clear enhancement"));
            node.Nodes.Add(CheckFlag(ver, 9, "supports EZ NAND"));
            node.Nodes.Add(CheckFlag(ver, 10, "supports NV-DDR2"));
            node.Nodes.Add(CheckFlag(ver, 11, "supports Volume addressing"));
            node.Nodes.Add(CheckFlag(ver, 12, "supports external Vpp"));
            node.Nodes.Add(CheckFlag(ver, 13, "supports NV-DDR3"));
            node.Nodes.Add(CheckFlag(ver, 14, "supports ZQ calibration"));
            node.Nodes.Add(CheckFlag(ver, 15, "supports Package Electrical Specification"));
            return node;
        }

        public TreeNode Reg008()
        {
            TreeNode node = new TreeNode("Optional commands supported");
            node.ImageIndex = 1;
            // Same layout as Reg006 at offsets 8 and 9, but only bits 0 to 13 get a child node.
            int ver = (buf[9] << 8) + buf[8];
            if (ver == 0)
                node.ImageIndex = 0;

            node.Nodes.Add(CheckFlag(ver, 0, "supports Page Cache Program command"));
            node.Nodes.Add(CheckFlag(ver, 1, "supports Read Cache commands"));
            node.Nodes.Add(CheckFlag(ver, 2, "supports Get Features and Set Features"));
            node.Nodes.Add(CheckFlag(ver, 3, "supports Read Status Enhanced"));
            node.Nodes.Add(CheckFlag(ver, 4, "supports Copyback"));
            node.Nodes.Add(CheckFlag(ver, 5, "supports Read Unique ID"));
            node.Nodes.Add(CheckFlag(ver, 6, "supports Change Read Column Enhanced"));
            node.Nodes.Add(CheckFlag(ver, 7, "supports Change Row Address"));
            node.Nodes.Add(CheckFlag(ver, 8, "supports Small Data Move"));
            node.Nodes.Add(CheckFlag(ver, 9, "supports Reset LUN"));
            node.Nodes.Add(CheckFlag(ver, 10, "supports Volume Select"));
            node.Nodes.Add(CheckFlag(ver, 11, "supports ODT Configure"));
            node.Nodes.Add(CheckFlag(ver, 12, "supports LUN Get and LUN Set Features"));
            node.Nodes.Add(CheckFlag(ver, 13, "supports ZQ calibration (Long and Short)"));
            return node;
        }

        public TreeNode Reg010()
        {
            TreeNode node = new TreeNode("ONFI-JEDEC JTG primary advanced command support");
            node.ImageIndex = 1;
            // A single byte at offset 10; only its four low bits are shown.
            int ver = buf[10];
            if (ver == 0)
                node.ImageIndex = 0;

            node.Nodes.Add(CheckFlag(ver, 0, "supports Random Data Out"));
            node.Nodes.Add(CheckFlag(ver, 1, "supports Multi-plane Page Program"));
            node.Nodes.Add(CheckFlag(ver, 2, "supports Multi-plane Copyback Program"));
            node.Nodes.Add(CheckFlag(ver, 3, "supports Multi-plane Block Erase"));
            return node;
        }

        public TreeNode Reg012()
        {
            TreeNode node = new TreeNode("Extended parameter page length");
            node.ImageIndex = 1;
            // Little-endian word at offsets 12 and 13. The space in the format pattern is a
            // literal separator, so 2048 is shown as 2 048.
            int ver = (buf[13] << 8) + buf[12];
            node.Text += ": " + ver.ToString("## ##0");
            return node;
        }

        public TreeNode Reg014()
        {
            TreeNode node = new TreeNode("Number of parameter pages");
            node.ImageIndex = 1;
            int ver = buf[14];
            node.Text += ": " + ver.ToString("## ##0");
            return node;
        }

        public TreeNode Reg032()
        {
            TreeNode node = new TreeNode("Device manufacturer");
            node.ImageIndex = 1;
            // Sets DeviceManufacturer as a side effect, replacing the '--' that Decode put there;
            // Trim drops the padding of the fixed 12-byte field.
            DeviceManufacturer = Encoding.ASCII.GetString(this.buf, 32, 12).Trim();
            node.Text += ": "+DeviceManufacturer;
            return node;
        }

        public TreeNode Reg044()
        {
            TreeNode node = new TreeNode("Device model");
            node.ImageIndex = 1;
            // Sets DeviceModel the same way from the fixed 20-byte field at offset 44.
            DeviceModel = Encoding.ASCII.GetString(this.buf, 44, 20).Trim();
            node.Text += ": " + DeviceModel;
            return node;
        }

        public TreeNode Reg064()
        {
            TreeNode node = new TreeNode("JEDEC manufacturer ID");
            node.ImageIndex = 1;
            int ver = buf[64];
            node.Text += ": " + ver.ToString("X2");
            return node;
        }

        public TreeNode Reg065()
        {
            TreeNode node = new TreeNode("Date code");
            node.ImageIndex = 1;
            // Little-endian word at offsets 65 and 66, shown as four hex digits with no further
            // decoding.
            int ver = (buf[65 + 1] << 8) + buf[65];
            node.Text += ": " + ver.ToString("X4");
            return node;
        }

        public TreeNode Reg080()
        {
            // Only the page size, spare size, pages per block, blocks per LUN, LUN count, address
            // cycles, bits per cell and Technology are stored in fields; every other value here is
            // only displayed.
            TreeNode node = new TreeNode("Memory organization block");
            node.ImageIndex = 1;

            // Number of data bytes per page
            int ver = (buf[80 + 3] << 24) + (buf[80 + 2] << 16) + (buf[80 + 1] << 8) + buf[80];
            TreeNode node1 = new TreeNode("Number of data bytes per page: " + ver.ToString("## ##0"));
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            this.PageSizeBytes = ver;

            // Number of spare bytes per page
            ver = (buf[84 + 1] << 8) + buf[84];
            node1 = new TreeNode("Number of spare bytes per page: " + ver.ToString("## ##0"));
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            this.SpareSizeBytes = ver;

            // Number of pages per block
            ver = (buf[92 + 3] << 24) + (buf[92 + 2] << 16) + (buf[92 + 1] << 8) + buf[92];
            node1 = new TreeNode("Number of pages per block: " + ver.ToString("## ##0"));
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            this.PagesPerBlock = ver;

            // Number of blocks per logical unit (LUN)
            ver = (buf[96 + 3] << 24) + (buf[96 + 2] << 16) + (buf[96 + 1] << 8) + buf[96];
            node1 = new TreeNode("Number of blocks per logical unit (LUN): " + ver.ToString("## ##0"));
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            this.BlockPerLUN = ver;

            // Number of logical units (LUNs)
            ver = buf[100];
            node1 = new TreeNode("Number of logical units (LUNs): " + ver.ToString("## ##0"));
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            // Read from a single byte, so the count is at most 255; zero makes NAND_Target build
            // no LUN entries.
            this.LUNCount = ver;

            // Number of address cycles
            node1 = new TreeNode("Number of address cycles");
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            // The high nibble holds the column cycles and the low nibble the row cycles. Example:
            // a byte 0x23 gives 2 column cycles and 3 row cycles.
            ver = buf[101] >> 4;
            TreeNode node2 = new TreeNode("Column address cycles: " + ver);
            node2.ImageIndex = 1;
            node1.Nodes.Add(node2);
            this.ColumnAdressCycles = ver;
            ver = buf[101] & 0x0F;
            node2 = new TreeNode("Row address cycles: " + ver);
            node2.ImageIndex = 1;
            node1.Nodes.Add(node2);
            this.RowAdressCycles = ver;

            // Number of bits per cell
            ver = buf[102];
            node1 = new TreeNode("Number of bits per cell: " + ver.ToString());
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            this.BitsPerCell = ver;
            // Cell counts 1, 2 and 3 map to the SLC, MLC and TLC labels; any other count, zero
            // included, gives '--'.
            switch (ver)
            {
                case 1:
                    this.Technology = "SLC";
                    break;
                case 2:
                    this.Technology = "MLC";
                    break;
                case 3:
                    this.Technology = "TLC";
                    break;
                default:
                    this.Technology = "--";
                    break;
            }

            // Bad blocks maximum per LUN
            ver = (buf[103 + 1] << 8) + buf[103];
            node1 = new TreeNode("Максимум плохих блоков на LUN: " + ver.ToString("## ##0"));
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);

            // Block endurance
            ver = (buf[105 + 1] << 8) + buf[105];
            node1 = new TreeNode("Block endurance: " + ver.ToString("## ##0"));
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);

            // Guaranteed valid blocks at beginning of target
            ver = buf[107];
            node1 = new TreeNode("Guaranteed valid blocks at beginning of target: " + ver.ToString());
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);

            // Block endurance for guaranteed valid blocks
            ver = (buf[108 + 1] << 8) + buf[108];
            node1 = new TreeNode("Block endurance for guaranteed valid blocks: " + ver.ToString());
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);

            // Number of programs per page
            ver = buf[110];
            node1 = new TreeNode("Number of programs per page: " + ver.ToString());
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);

            // Number of bits ECC correctability
            ver = buf[112];
            node1 = new TreeNode("Number of bits ECC correctability: " + ver.ToString());
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);

            // Number of plane address bits
            ver = buf[113];
            node1 = new TreeNode("Number of plane address bits: " + ver.ToString());
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);

            // Multi-plane operation attributes
            ver = buf[114];
            node1 = new TreeNode("Multi-plane operation attributes");
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            // Offsets 114 and 115 are single flag bytes; as in Reg006, each group icon drops to 0
            // when no flag is set.
            if (ver == 0)
                node1.ImageIndex = 0;
            node1.Nodes.Add(CheckFlag(ver, 0, "Overlapped / concurrent multi-plane support"));
            node1.Nodes.Add(CheckFlag(ver, 1, "no block address restrictions"));
            node1.Nodes.Add(CheckFlag(ver, 2, "program cache supported"));
            node1.Nodes.Add(CheckFlag(ver, 3, "Address restrictions for cache operations"));
            node1.Nodes.Add(CheckFlag(ver, 4, "read cache supported"));
            node1.Nodes.Add(CheckFlag(ver, 5, "lower bit XNOR block address restriction"));

            // EZ NAND support
            ver = buf[115];
            node1 = new TreeNode("EZ NAND support");
            node1.ImageIndex = 1;
            node.Nodes.Add(node1);
            if (ver == 0)
                node1.ImageIndex = 0;
            node1.Nodes.Add(CheckFlag(ver, 0, "supports enable/disable of automatic retries"));
            node1.Nodes.Add(CheckFlag(ver, 1, "supports Copyback for other planes & LUNs"));
            node1.Nodes.Add(CheckFlag(ver, 2, "Requires Copyback Adjacency"));

            return node;
        }

        /// <summary>
        /// Tests bit flag of wart and prefixes the text with that bit's value. Example: for wart
        /// 0x0005 and flag 2 the node reads '1 - ' plus the text, with icon 1; for flag 1 it reads
        /// '0 - ', with icon 0.
        /// </summary>
        public TreeNode CheckFlag(int wart, int flag, string Text)
        {
            TreeNode node = new TreeNode();
            if ((wart & (1 << flag)) > 0)
            {
                node.ImageIndex = 1;
                node.Text = "1 - " + Text;
            }
            else
            {
                node.ImageIndex = 0;
                node.Text = "0 - " + Text;
            }

            return node;
        }
    }
}
