/*
 * Windows Forms handlers that work with dump files and draw a demo map. Three buttons pick files
 * and then start BwNANDProcess_DoWork on a new BackgroundWorker, choosing the job only through
 * NANDProcessMode (4, 6 or 7) after clearing NANDProcessCancel. Two menu items save the page shown
 * in the viewer to a file, or load a page from a file into the viewed image at the selected
 * position. The drawing handlers share the bmp, g and krokRamki fields, so button6_Click must run
 * before the others that draw. The Dispose override releases the designer's components.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace NANDLite
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Puts the chosen dump path in textBoxTransferFileRead, clears the log and runs the
        /// background job in mode 4; nothing starts if the dialog is cancelled.
        /// </summary>
        private void buttonAnalizujWsad_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "*.bin|*.bin|*.*|*.*";
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxTransferFileRead.Text = fd.FileName;
                toolStripStatusLabelZadanie.Text = "Анализ";
                richTextBoxTransferLOG.Text = "";

                NANDProcessCancel = false;
                NANDProcessMode = 4;
                bwNANDProcess = new System.ComponentModel.BackgroundWorker();
                bwNANDProcess.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwNANDProcess_DoWork);
                bwNANDProcess.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Both checks run before any dialog opens: the selected chip model must contain K9GAG08U0E
        /// and onfi.listBadBlock must already be filled, or a message box shows and the method
        /// returns.
        /// </summary>
        private void buttonPrepareFileD5500_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "*.bin|*.bin|*.*|*.*";

            if (onfi.DeviceModel==null || onfi.DeviceModel.IndexOf("K9GAG08U0E")<0)
            {
                MessageBox.Show("Выберите правильную память np. K9GAG08U0E");
                return;
            }

            
            if(onfi.listBadBlock==null)
            {
                MessageBox.Show("Очистить память, чтобы получить список поврежденных блоков");
                return;
            }


            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "*.bin|*.bin|*.*|*.*";
                // Suggests an output name in the input file's folder built from the input name,
                // the device model and a yyyyMMdd_HHmmss timestamp, joined by underscores.
                sfd.FileName = Path.GetDirectoryName(fd.FileName) + @"\" + Path.GetFileNameWithoutExtension(fd.FileName) + "_" + onfi.DeviceModel + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bin";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The output path goes into textBoxTransferFileProgram and the input path into
                    // textBoxTransferFileRead before the worker starts in mode 6.
                    textBoxTransferFileProgram.Text = sfd.FileName;
                    textBoxTransferFileRead.Text = fd.FileName;
                    toolStripStatusLabelZadanie.Text = "Подготовка";
                    richTextBoxTransferLOG.Text = "";

                    NANDProcessCancel = false;
                    NANDProcessMode = 6;
                    bwNANDProcess = new System.ComponentModel.BackgroundWorker();
                    bwNANDProcess.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwNANDProcess_DoWork);
                    bwNANDProcess.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Copies the check box state straight into the config flag each time it changes.
        /// </summary>
        private void checkBoxSendDebugInfo_CheckedChanged(object sender, EventArgs e)
        {
            cfg.sendDebugInfo = checkBoxSendDebugInfo.Checked;
        }

        /// <summary>
        /// Same start-up as the analysis button, but in mode 7.
        /// </summary>
        private void buttonImageAnalyzeECC_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "*.bin|*.bin|*.*|*.*";
            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxTransferFileRead.Text = fd.FileName;
                toolStripStatusLabelZadanie.Text = "Анализ";
                richTextBoxTransferLOG.Text = "";

                NANDProcessCancel = false;
                NANDProcessMode = 7;
                bwNANDProcess = new System.ComponentModel.BackgroundWorker();
                bwNANDProcess.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwNANDProcess_DoWork);
                bwNANDProcess.RunWorkerAsync();
            }
        }

        private void zapiszStronęDoPlikuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "*.bin|*.bin|*.*|*.*";
            // Default name is the viewer file name plus the target, LUN, block and page numbers,
            // e.g. " T1 L0 B2 P3.bin".
            sfd.FileName = Path.GetFileNameWithoutExtension(textBoxViewerFile.Text) + " T" + numericUpDownViewerTarget.Value.ToString() + " L" + numericUpDownViewerLUN.Value.ToString() + " B" + numericUpDownViewerBlock.Value.ToString() + " P" + numericUpDownViewerPage.Value.ToString() +  ".bin";
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Tag holds the raw bytes of the page shown in the viewer; it is set when a page
                // is loaded, and nothing is written while it is null.
                byte[] buff = (byte[])richTextBoxViewerFile.Tag;
                if (buff != null)
                {
                    try
                    {
                        // OpenOrCreate followed by SetLength(0) empties an existing file, so no
                        // old bytes remain past the new data.
                        FileStream fs = new FileStream(sfd.FileName, FileMode.OpenOrCreate);
                        fs.SetLength(0);
                        fs.Write(buff, 0, buff.Length);
                        fs.Flush();
                        fs.Close();

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        private void wczytajStronęZPlikuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "*.bin|*.bin|*.*|*.*";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // One buffer holds a full page plus its spare area, read from the start of the
                // chosen file.
                byte[] buff = new byte[onfi.PageSizeBytes + onfi.SpareSizeBytes];
                // Target counts from 1 (hence Value - 1), while LUN, block and page count from 0.
                // With 2048+64 = 2112-byte pages and 64 pages per block, target 1, LUN 0, block 2,
                // page 3 gives 2*64*2112 + 3*2112 = 276672.
                long filepos = (long)(this.numericUpDownViewerTarget.Value - 1) * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                filepos += (long)this.numericUpDownViewerLUN.Value * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                filepos += (long)this.numericUpDownViewerBlock.Value * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
                filepos += (long)this.numericUpDownViewerPage.Value * (onfi.PageSizeBytes + onfi.SpareSizeBytes);

                try
                {
                    FileStream fs = new FileStream(ofd.FileName, FileMode.Open);
                    fs.Read(buff, 0, buff.Length);
                    fs.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // A read error ends the handler before the image file is touched.
                    return ;
                }

                try
                {
                    // Open mode needs the viewed image file to exist. The page and spare bytes
                    // overwrite that file at filepos in place, and any error here only shows "ERR
                    // File".
                    FileStream fs = new FileStream(textBoxViewerFile.Text, FileMode.Open);
                    fs.Seek(filepos, SeekOrigin.Begin);
                    fs.Write(buff, 0, buff.Length);
                    fs.Close();

                    string data = "";
                    // The ECC is computed over up to four 512-byte chunks, which cover the first
                    // 2048 bytes of the buffer.
                    for (int i=0;i<2048 && i<onfi.PageSizeBytes;i+=512)
                    {
                        // Chunks start at offsets 0, 512, 1024 and 1536; when PageSizeBytes is
                        // 512, only the chunk at offset 0 is processed.
                        byte[] ecc = ECC.Nand_ecc_sw6_512(buff, i);
                        data += BitConverter.ToString(ecc, 0, ecc.Length).Replace("-", " ") + "\r\n";
                    }
                    // Refreshes the hex view at 16 bytes per row and stores the buffer in Tag, so
                    // the save menu item writes what was just loaded.
                    richTextBoxViewerFile.Text = ConvertToHexView(buff, 0, buff.Length, 16);
                    richTextBoxViewerFile.Tag = buff;
                    // The offset is shown in groups of three digits separated by spaces.
                    textBoxViewerStatus.Text = filepos.ToString("### ### ### ##0");
                }
                catch (Exception)
                {
                    textBoxViewerStatus.Text = "ERR File";
                }



            }



        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the mouse position over pictureBox1 in label19.
            label19.Text = e.Location.ToString() + " : " + e.X.ToString() + "x" + e.Y.ToString() ;
        }

        /// <summary>
        /// Creates the shared bmp and g. With size 9, x = 512/9 = 56 columns and y = 4096/56 = 73
        /// rows, so the bitmap is 504 x 657 pixels.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            int len = 4096;
            int size = 9; //bok kwadratu
            int x = 512 / size;//szerokosc strony

            int y = len / x; //wysokosc strony

            bmp = new System.Drawing.Bitmap(x * size, y * size, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            g = System.Drawing.Graphics.FromImage(bmp);

            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    if (len < 0) break;
                    len--;

                    // Colour depends only on the row: rows with j%4 of 0 and 3 are green, 1 is
                    // blue and 2 is pink. Fills of size - 1 leave a one-pixel gap, and outlines
                    // are drawn only when size is 12 or more, so none appear at 9.
                    switch (j%4)
                    {
                        case 0:
                            g.FillRectangle(Brushes.LightGreen, i * size, j * size, size - 1, size - 1);
                            if(size>=12) g.DrawRectangle(new Pen(Color.DarkGreen, 1), i * size, j * size, size - 2, size - 2);
                            break;
                        case 1:
                            g.FillRectangle(Brushes.LightBlue, i * size, j * size, size - 1, size - 1);
                            if (size >= 12) g.DrawRectangle(new Pen(Color.DarkBlue, 1), i * size, j * size, size - 2, size - 2);
                            break;
                        case 2:
                            g.FillRectangle(Brushes.LightPink, i * size, j * size, size - 1, size - 1);
                            if (size >= 12) g.DrawRectangle(new Pen(Color.DarkViolet, 1), i * size, j * size, size - 2, size - 2);
                            break;
                        default:
                            g.FillRectangle(Brushes.LightGreen, i * size, j * size, size - 1, size - 1);
                            if (size >= 12) g.DrawRectangle(new Pen(Color.DarkGreen, 1), i * size, j * size, size - 2, size - 2);
                            break;
                    }

                }
            }
            // Draws a green frame 10 pixels inside the edge, then starts the timer, which draws
            // the red frames on this same bitmap.
            g.DrawRectangle(new Pen(Color.Green, 1f), 10, 10, bmp.Width - 20, bmp.Height - 20);
            timer1.Enabled = true;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Shows the bitmap built by button6_Click.
            pictureBoxMap.Image = bmp;
        }

        private void button8_Click(object sender, EventArgs e)
        {
            // Draws on the g and bmp created by button6_Click, 20 pixels inside the edge. The
            // picture box shows the change when the image is next assigned, as the timer does.
            g.DrawRectangle(new Pen(Color.Red, 1f), 20, 20, bmp.Width - 40, bmp.Height - 40);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick draws a frame one pixel further inside than the last. The field krokRamki
            // keeps growing while the timer runs.
            g.DrawRectangle(new Pen(Color.Red, 1f), 10 + krokRamki, 10 + krokRamki, bmp.Width - 2 * (10 + krokRamki), bmp.Height - 2 * (10 + krokRamki));
            pictureBoxMap.Image = bmp;
            // Sets the picture box height to the bitmap's so the whole map fits vertically.
            pictureBoxMap.Height = bmp.Height;
            krokRamki++;
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            // Restarts the frame animation; the tick draws into g, so button6_Click must have run
            // first.
            timer1.Enabled = true;
        }

        #region "Controls"
        /// <summary>
        /// Standard designer pattern: the components container is disposed only on an explicit
        /// dispose (disposing true), then the base Form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
