/*
 * Handles the form's user actions: starting background write and erase runs, device field edits,
 * device list filtering, the page viewer, the problem report and the file-transfer list. The write
 * and erase handlers only set NANDProcessCancel and NANDProcessMode and start a new
 * BackgroundWorker whose DoWork is BwNANDProcess_DoWork, which picks the job from the mode.
 * buttonTransferAnuluj_Click sets the same flag that the running loops poll. The text box handlers
 * copy values straight into onfi, which the workers and the report read. The file-transfer
 * handlers edit cfg.listFileTransfer inside cfg, which Form1_FormClosing passes to SaveConfig.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1 : Form
    {
        private void buttonTransferAnuluj_Click(object sender, EventArgs e)
        {
            NANDProcessCancel = true;
        }
        /// <summary>
        /// Needs an open programmer port. map is created on first use so the worker can store
        /// per-page write results in it.
        /// </summary>
        private void buttonTransferZapiszPamiec_Click(object sender, EventArgs e)
        {
            //open file
            if (map == null)
                map = new NAND_Map(onfi);
            
            if (!ss.spProg.IsOpen)
            {
                MessageBox.Show("Подключитесь к программатору для программирования памяти");
                return;
            }

            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "*.bin|*.bin|*.*|*.*";
            of.FileName = textBoxTransferFileProgram.Text;
            if (of.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            
            // The chosen image goes into textBoxTransferFileRead because NANDProgramAll opens the
            // file named there, not the one in textBoxTransferFileProgram.
            textBoxTransferFileRead.Text = of.FileName;                             //transfer file is target file
                            
            toolStripStatusLabelZadanie.Text = "Запись";
            richTextBoxTransferLOG.Text = "";

            //creature bw;
            NANDProcessCancel = false;
            // Mode 1 makes BwNANDProcess_DoWork call NANDProgramAll. NANDProcessCancel must be
            // cleared first, or the worker loop would exit at once.
            NANDProcessMode = 1;    //write

            // A fresh worker is created for each run, so DoWork has exactly one handler attached.
            bwNANDProcess = new System.ComponentModel.BackgroundWorker();
            bwNANDProcess.DoWork += new System.ComponentModel.DoWorkEventHandler(BwNANDProcess_DoWork);
            bwNANDProcess.RunWorkerAsync();
        }

        private void comboBoxDeviceAlgorithm_TextChanged(object sender, EventArgs e)
        {
            onfi.Algorithm = comboBoxDeviceAlgorithm.Text;
        }

        private void buttonTransferKasujPamiec_Click(object sender, EventArgs e)
        {
            if (map == null)
                map = new NAND_Map(onfi);

            if (!ss.spProg.IsOpen)
            {
                MessageBox.Show("Подключитесь к программатору, чтобы очистить память");
                return;
            }

            toolStripStatusLabelZadanie.Text = "Удаление";
            richTextBoxTransferLOG.Text = "";

            //creature bw;
            NANDProcessCancel = false;
            // Mode 2 runs NANDEraseAll, which needs map for the per-block erase results.
            NANDProcessMode = 2; //erase

            bwNANDProcess = new System.ComponentModel.BackgroundWorker();
            bwNANDProcess.DoWork += new System.ComponentModel.DoWorkEventHandler(BwNANDProcess_DoWork);
            bwNANDProcess.RunWorkerAsync();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds a plain-text summary of the device geometry, the versions and the raw ONFI buffer
        /// as hex. It then lets the user add a message and a mail address in SendRaport, and sends
        /// the result UTF-8 encoded.
        /// </summary>
        private void buttonDeviceSendRaport_Click(object sender, EventArgs e)
        {
            String user_text = "";
            user_text += "ID       \t: " + textBoxDeviceID.Text + "\r\n";

            user_text += "Producent\t: " + onfi.DeviceManufacturer + "\r\n";
            user_text += "Symbol   \t: " + onfi.DeviceModel + "\r\n";
            user_text += "Techn    \t: " + onfi.Technology + "\r\n";
            user_text += "Target   \t: " + onfi.TargetCount + "\r\n";
            user_text += "LUN      \t: " + onfi.LUNCount + "\r\n";
            user_text += "Block    \t: " + onfi.BlockPerLUN + "\r\n";
            user_text += "Page     \t: " + onfi.PagesPerBlock + "\r\n";

            user_text += "PageSize \t: " + onfi.PageSizeBytes + "\r\n";
            user_text += "SpareSize\t: " + onfi.SpareSizeBytes + "\r\n";

            user_text += "Algorithm\t: " + onfi.Algorithm + "\r\n";
            user_text += "NANDLite!\t: " + GetVersion() + "\r\n";

            user_text += "ProgHW   \t: " + textBoxProgHW.Text + "\r\n";
            user_text += "ProgSW   \t: " + textBoxProgSW.Text + "\r\n";
            
            user_text += "ONFI:\r\n";
            if (onfi.buf != null && onfi.buf.Length > 0)
                user_text += ConvertToHexView(onfi.buf, 0, onfi.buf.Length, 16);
            else
                user_text += "ERR";

            SendRaport sr = new SendRaport();
            sr.richTextBoxMain.Text = user_text;
            sr.textBoxMail.Text = cfg.mail;
            if (sr.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            string raport = user_text + "\r\n" + "User_message:\r\n" + sr.richTextBoxUser.Text + "\r\nMail: " + sr.textBoxMail.Text;
            string out_error = SendFileToServer(System.Text.Encoding.UTF8.GetBytes(raport));

            //zapis maila
            if (!sr.textBoxMail.Text.Equals(cfg.mail, StringComparison.OrdinalIgnoreCase))
            {
                // The address is saved only when it differs from the stored one, compared
                // case-insensitively, and this happens even when sending failed.
                cfg.mail = sr.textBoxMail.Text;
                SaveConfig();
            }

            // The return value of SendFileToServer is treated as error text, with null meaning
            // success.
            if (out_error == null)
            {
                MessageBox.Show("Отчет отправлен!");
            }
            else
            {
                MessageBox.Show("Raport NIE wysłany!\r\n" + out_error);
            }

        }

        /// <summary>
        /// Shows a row when any non-null cell contains the filter text, ignoring case through
        /// ToUpper. An empty filter matches every row that has at least one non-null cell, since
        /// IndexOf of an empty string returns 0. Rows whose cells are all null stay hidden.
        /// </summary>
        private void textBoxDeviceFilter_TextChanged(object sender, EventArgs e)
        {
            Control txt = (Control)sender;

            foreach (DataGridViewRow dr in dataGridViewDeviceList.Rows)
            {
                bool only_visible = false;

                foreach (DataGridViewCell dc in dr.Cells)
                {
                    if (dc.Value == null)
                        continue;
                    if (dc.Value.ToString().ToUpper().IndexOf(txt.Text.ToUpper()) > -1)
                        only_visible = true;
                }

                dr.Visible = only_visible;
            }
        }

        private void buttonDeviceFilterClear_Click(object sender, EventArgs e)
        {
            textBoxDeviceFilter.Text = "";
        }

        private void textBoxDeviceManufacturer_TextChanged(object sender, EventArgs e)
        {
            onfi.DeviceManufacturer = textBoxDeviceManufacturer.Text;
        }

        private void textBoxDeviceModel_TextChanged(object sender, EventArgs e)
        {
            onfi.DeviceModel = textBoxDeviceModel.Text;
        }

        private void textBoxDeviceTechnology_TextChanged(object sender, EventArgs e)
        {
            onfi.Technology = textBoxDeviceTechnology.Text;
        }

        private void buttonViewerOpenFile_Click(object sender, EventArgs e)
        {
            //loadfile preview
            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxViewerFile.Text = ofd.FileName;
                long fsize=0;

                // A file that cannot be opened leaves the size at 0 instead of failing.
                try
                {
                    FileStream fs = new FileStream(textBoxViewerFile.Text, FileMode.Open);
                    fsize = fs.Length;
                    fs.Close();
                }
                catch (Exception) { }
                
                groupBoxViewerFile.Text = "Выбранный файл: " + fsize.ToString("### ### ### ##0") + " байтов";
            }
        }

        /// <summary>
        /// Recomputes the geometry summary from onfi as target × LUN × block × page × page+spare,
        /// followed by the result of ObliczRozmiarPamieci, and the group title from
        /// ObliczRozmiarPamieciAll.
        /// </summary>
        private void groupBoxDevice_TextChanged(object sender, EventArgs e)
        {
            textBoxDeviceSelect.Text = onfi.TargetCount + " x " + onfi.LUNCount + " x " + onfi.BlockPerLUN + " x " + onfi.PagesPerBlock + 
                                        " x " + onfi.PageSizeBytes + "+" + onfi.SpareSizeBytes + " = " + ObliczRozmiarPamieci();
            groupBoxDeviceSelect.Text = "Выбранная память: " + ObliczRozmiarPamieciAll() + " байтов";
        }

        private void numericUpDownViewerTarget_ValueChanged(object sender, EventArgs e)
        {
            //addr+hex+dec
            NumericUpDown v = (NumericUpDown)sender;
            // Wraps whichever control changed: reaching Minimum jumps to Maximum - 1, and reaching
            // Maximum jumps to Minimum + 1, so both end values act as step-past markers. Setting
            // Value raises this handler again with the wrapped value.
            if (v.Value == v.Minimum)
                v.Value = v.Maximum - 1;
            if (v.Value == v.Maximum)
                v.Value = v.Minimum + 1;

            // Target is 1-based, while LUN, block and page are 0-based. With 64 pages of 2112
            // bytes, target 1, LUN 0, block 2, page 5 gives 2 × 135168 + 5 × 2112 = 280896.
            long fsAdr = (long)(numericUpDownViewerTarget.Value - 1) * onfi.LUNCount * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
            fsAdr += (long)numericUpDownViewerLUN.Value * onfi.BlockPerLUN * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
            fsAdr += (long)numericUpDownViewerBlock.Value * onfi.PagesPerBlock * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
            fsAdr += (long)numericUpDownViewerPage.Value * (onfi.PageSizeBytes + onfi.SpareSizeBytes);
            
            try
            {
                FileStream fs = new FileStream(textBoxViewerFile.Text, FileMode.Open);
                fs.Seek(fsAdr, SeekOrigin.Begin);

                byte[] buf = new byte[onfi.PageSizeBytes + onfi.SpareSizeBytes];
                int read = fs.Read(buf, 0, buf.Length);
                fs.Close();
                // a page past the end of the file is an error, not a page of zeros
                if (read < buf.Length)
                    throw new EndOfStreamException();

                String ecc_text = "";
                // ECC is computed for up to four 512-byte sectors, so only the first 2048 bytes
                // of the page are covered; a small page has one.
                for (int i = 0; i < 2048 && i < onfi.PageSizeBytes; i += 512)
                {
                    byte[] ecc = ECC.Nand_ecc_sw6_512(buf, i);
                    ecc_text += BitConverter.ToString(ecc, 0, ecc.Length).Replace("-", " ") + "\r\n";
                }

                richTextBoxViewerFile.Text = ConvertToHexView(buf, 0, buf.Length, 16);
                // Tag keeps the raw page bytes next to their hex view.
                richTextBoxViewerFile.Tag = buf;

                textBoxViewerStatus.Text = fsAdr.ToString("### ### ### ##0");
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or a page past the end, shows ERR File
                // instead of throwing.
                textBoxViewerStatus.Text = "ERR File";
            }
        }
                
        private void linkLabelDriverHW_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The driver archive is looked up in a Driver folder beside the executable path
                // taken from the command line. Process.Start opens it with its associated program.
                string file_name = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + "\\Driver\\CDM21226_Setup.zip";
                System.Diagnostics.Process.Start(file_name);

            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        private void buttonFileTransferAddFile_Click(object sender, EventArgs e)
        {
            //file name service
            OpenFileDialog fod = new OpenFileDialog();
            fod.Multiselect = true;
            if (fod.ShowDialog() != DialogResult.OK)
                return;

            // Files already in the list, compared by full path ignoring case, are skipped, so
            // repeated picks add no duplicates.
            foreach (String fileName in fod.FileNames)
            {
                bool similarExist = false;
                foreach (FileTransfer ft in cfg.listFileTransfer)
                {
                    if (ft.filename.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        similarExist = true;
                        break;
                    }
                }

                if (!similarExist)
                    cfg.listFileTransfer.Add(new FileTransfer(fileName));
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            //zapis konfig
            SaveConfig();
        }

        private void buttonFileTransferRemoveFromList_Click(object sender, EventArgs e)
        {
            // Removal goes by the FileTransfer stored in each selected item's Tag. Any exception,
            // such as a Tag of another type, is swallowed.
            try
            {
                //zaznaczone usun
                for (int i = 0; i < listViewFileUpload.SelectedItems.Count; i++)
                {
                    FileTransfer ft = (FileTransfer)listViewFileUpload.SelectedItems[i].Tag;
                    cfg.listFileTransfer.Remove(ft);
                }
            }
            catch (Exception)
            {

            }
        }

        private void buttonFileTransferResend_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < listViewFileUpload.SelectedItems.Count; i++)
                {
                    FileTransfer ft = (FileTransfer)listViewFileUpload.SelectedItems[i].Tag;
                    ft.statusCode = 0;
                    ft.statusMsg = "---";
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Imports checksum files. Header lines give Filename: and Filesize: until a CheckSum: line
        /// is reached. Each later line split by ';' with more than two fields contributes its third
        /// field as a hash. The user then picks where to save, and an entry with status 10 is
        /// added. Cancelling the save dialog skips that file only.
        /// </summary>
        private void label32_DoubleClick(object sender, EventArgs e)
        {
            //wybierz plik chk
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = true;

            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            foreach (String fileName in ofd.FileNames)
            {
                StreamReader sr = new StreamReader(fileName);

                String basefileName = "";
                Int64 basefilesize = -1;
                List<String> basebSha1 = new List<string>();

                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    // Substring(9) drops the 9-character Filename: prefix, and GetFileName keeps
                    // only the name, which seeds the save dialog.
                    if (line.StartsWith("Filename:"))
                        basefileName = Path.GetFileName(line.Substring(9));
                    // The size is the text after the first colon. Convert.ToInt64 accepts
                    // surrounding spaces but throws a FormatException on other text, and no
                    // handler here catches it.
                    if (line.StartsWith("Filesize:"))
                        basefilesize = Convert.ToInt64(line.Split(':')[1]);
                    if (line.StartsWith("CheckSum:"))
                        break;
                    
                }

                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    string[] pola = line.Split(';');
                    if (pola.Length > 2)
                        basebSha1.Add(pola[2]);
                }

                sr.Close();

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.FileName = basefileName;

                if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    continue;

                FileTransfer newFT = new FileTransfer(sfd.FileName);
                newFT.size = basefilesize;
                newFT.listHash = basebSha1;
                newFT.statusCode = 10;
                newFT.statusMsg = "Ready to Check Download";

                cfg.listFileTransfer.Add(newFT);

            }

        }

        private void label32_Click(object sender, EventArgs e)
        {

        }
    }
}
