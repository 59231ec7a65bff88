/*
 * Runs the programmer's side of the window. Button handlers queue commands for the serial link:
 * display queries go through UpdateDisplayStart, and firmware steps go straight onto
 * ss.listCommandQuery under its lock and are also kept in ciList. The timer tick collects finished
 * display commands through OdbierzKomende and writes their replies into the tied controls. It then
 * reports ended firmware steps and moves the log lines, progress and counters that the
 * BackgroundWorker started by UruchomProces leaves in shared fields. Picking a chip fills onfi and
 * clears map, so the next job builds a fresh NAND_Map for that geometry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1 : Form
    {
        /// <summary>
        /// Shows what the queue and the worker produced: replies of the display commands, the log
        /// lines, the progress, the counters and the upload list.
        /// </summary>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            // The version boxes show the reply bytes as ASCII text, or "ERR" when the query
            // failed.
            CommandItem ci = OdbierzKomende(textBoxProgHW);
            if (ci != null)
                textBoxProgHW.Text = ci.GetQuerySuccess() ? Encoding.ASCII.GetString(ci.response) : "ERR";

            ci = OdbierzKomende(textBoxProgSW);
            if (ci != null)
                textBoxProgSW.Text = ci.GetQuerySuccess() ? Encoding.ASCII.GetString(ci.response) : "ERR";

            // The update button stays enabled only while the programmer runs another firmware
            ci = OdbierzKomende(buttonAktualizujFW);
            // The MD5 reply becomes uppercase hex with no dashes, for example bytes 0A 1B give
            // "0A1B". It must equal OdczytajMD5 exactly, since string Equals is case-sensitive.
            if (ci != null)
                buttonAktualizujFW.Enabled = ci.GetQuerySuccess() && !BitConverter.ToString(ci.response).Replace("-", "").Equals(OdczytajMD5());

            ci = OdbierzKomende(textBoxDeviceID);
            // For example, a reply of 0xEC 0xF1 is shown as "EC F1".
            if (ci != null)
                textBoxDeviceID.Text = ci.GetQuerySuccess() ? BitConverter.ToString(ci.response).Replace("-", " ") : "ERR";

            ci = OdbierzKomende(treeViewDevice);
            // A failed query leaves the tree as it was, unlike the text boxes, which show ERR.
            if (ci != null && ci.GetQuerySuccess())
            {
                treeViewDevice.Nodes.Clear();
                treeViewDevice.Nodes.Add(onfi.Decode(ci.response));
                treeViewDevice.Nodes[0].Expand();
                textBoxONFI.Text = onfi.Version;
                if (onfi.CheckExist())
                {
                    // one chip in the socket; Decode leaves the count as it was
                    onfi.TargetCount = 1;
                    // The ECC value is taken from byte 112 of the raw parameter-page reply, so
                    // that reply must be at least 113 bytes long.
                    onfi.ECC = ci.response[112];
                    PokazUrzadzenie();
                }
            }

            ci = OdbierzKomende(richTextBoxPageArea);
            // Only the first received frame is shown. A successful query that brought no frame
            // still shows ERR.
            if (ci != null)
                richTextBoxPageArea.Text = (ci.GetQuerySuccess() && ci.dataIn.Count > 0) ? ConvertToHexView(ci.dataIn[0], 0, ci.dataIn[0].Length - 3, 16) : "ERR";

            // Firmware update steps
            foreach (CommandItem fw in ciList.FindAll(c => c.GetQueryEnd()))
            {
                // FindAll returns a new list, so removing from ciList inside the loop is allowed.
                // The request bytes in the log line tell the boot step from the load step.
                fw.displayed = true;
                ciList.Remove(fw);
                toolStripStatusLabelZadanie.Text = "Обновление прошивки: " + (fw.GetQuerySuccess() ? "OK" : "ошибка");
                listNANDProcessLOG.Add("Обновление прошивки (" + BitConverter.ToString(fw.request) + "): " + (fw.GetQuerySuccess() ? "OK" : "ошибка"));
            }

            // The count is read once and only that many lines are removed. Lines the worker adds
            // after this point stay queued for the next tick.
            int count = listNANDProcessLOG.Count;
            if (count > 0)
            {
                List<string> lines = listNANDProcessLOG.GetRange(0, count);
                listNANDProcessLOG.RemoveRange(0, count);
                richTextBoxTransferLOG.AppendText(string.Join("\n", lines) + "\n");
                if (cfg.sendDebugInfo)
                    cfg.listDebugInfo.AddRange(lines);
            }

            // A size of zero means no job, so the division is skipped. For example, Pos 3 000 of
            // Size 12 000 gives 25%; the percentage is capped at 100. The format groups digits
            // with spaces, and Trim drops the unused leading positions, so 1234567 becomes "1 234
            // 567".
            if (NANDProcessSize > 0)
            {
                int proc = (int)Math.Min(100, NANDProcessPos * 100 / NANDProcessSize);
                toolStripProgressBarPostep.Value = proc;
                toolStripStatusLabelPostep.Text = proc + "%";
                textBoxTransferPostep.Text = NANDProcessPos.ToString("### ### ### ##0").Trim() + " / " + NANDProcessSize.ToString("### ### ### ##0").Trim();
            }

            toolStripStatusLabel1.Text = "Порт: " + ss.spProg.PortName + (ss.spProg.IsOpen ? " открыт" : " закрыт");
            toolStripStatusLabelQueryCommand.Text = "OK: " + ss.listCommandDoneSuccess + " ERR: " + ss.listCommandDoneError + " Очередь: " + ss.listCommandQuery.Count;

            // Upload list: one row per transfer, Tag = the FileTransfer
            foreach (FileTransfer ft in cfg.listFileTransfer.ToArray())
            {
                // Rows are matched to transfers by reference through Tag. A transfer without a row
                // gets a new row with five empty cells.
                ListViewItem lvi = null;
                foreach (ListViewItem it in listViewFileUpload.Items)
                    if (it.Tag == ft)
                        lvi = it;
                if (lvi == null)
                {
                    lvi = new ListViewItem(new string[5]);
                    lvi.Tag = ft;
                    listViewFileUpload.Items.Add(lvi);
                }
                string[] texts = { ft.filename, ft.size.ToString("### ### ### ##0").Trim(), ft.id, ft.statusMsg, ft.dtLastAccess.ToString("yyyy-MM-dd HH:mm") };
                // A cell is written only when its text differs from the new text.
                for (int k = 0; k < texts.Length; k++)
                    if (lvi.SubItems[k].Text != texts[k])
                        lvi.SubItems[k].Text = texts[k];
            }
            // The loop runs backwards so that RemoveAt does not shift rows that are still to be
            // checked. It drops every row whose transfer has left cfg.listFileTransfer.
            for (int n = listViewFileUpload.Items.Count - 1; n >= 0; n--)
                if (!cfg.listFileTransfer.Contains((FileTransfer)listViewFileUpload.Items[n].Tag))
                    listViewFileUpload.Items.RemoveAt(n);
        }

        /// <summary>
        /// The finished command of a display control, handed out once; the control is enabled
        /// again.
        /// </summary>
        private CommandItem OdbierzKomende(Control control)
        {
            // Marking the command as displayed is what keeps it from being handed out again on a
            // later tick.
            CommandItem ci = GetDisplayCommandItem(control);
            if (ci != null)
            {
                RefreshDisplay(control);
                ci.displayed = true;
            }
            return ci;
        }

        private void buttonProgPortConnect_Click(object sender, EventArgs e)
        {
            // The button toggles the port: when the port is open, a click disconnects it.
            if (ss.spProg.IsOpen)
            {
                ss.Disconnect();
                buttonProgPortConnect.Text = "Подключить";
                return;
            }

            try
            {
                ss.spProg.PortName = comboBoxProgPort.Text;
                ss.Connect();
            }
            catch (Exception ex)
            {
                // When the port fails to open, the button text stays the same and no queries are
                // queued.
                MessageBox.Show("Не удалось открыть порт " + comboBoxProgPort.Text + "\r\n" + ex.Message);
                return;
            }

            buttonProgPortConnect.Text = "Отключить";
            // After connecting, three queries are queued: hardware, software version and firmware
            // MD5. The MD5 reply decides, in the tick, whether the update button is enabled.
            UpdateDisplayStart(textBoxProgHW, new byte[] { CommandProgrammer.CMD_PROG, CommandProgrammer.CMD_PROG_READHW });
            UpdateDisplayStart(textBoxProgSW, new byte[] { CommandProgrammer.CMD_PROG, CommandProgrammer.CMD_PROG_READSW });
            UpdateDisplayStart(buttonAktualizujFW, new byte[] { CommandProgrammer.CMD_PROG, CommandProgrammer.CMD_PROG_READSW_MD5 });
        }

        private void buttonAktualizujFW_Click(object sender, EventArgs e)
        {
            // The button is disabled at once so it can't be pressed again while the update runs.
            // Only the MD5 reply queued below can enable it again.
            buttonAktualizujFW.Enabled = false;

            CommandItem boot = new CommandItem(new byte[] { CommandProgrammer.CMD_PROG, CommandProgrammer.CMD_PROG_SWITCH_TO_BOOT });
            CommandItem load = new CommandItem(new byte[] { CommandProgrammer.CMD_PROG, CommandProgrammer.CMD_PROG_FWLOAD });
            // the decoded image in 1024-byte data frames
            for (int i = 0; i < bufor.Length; i += 1024)
            {
                // Each frame is exactly 1024 bytes, so bufor's length must be a multiple of 1024.
                // For example, with 2500 bytes the third copy, at 2048, would need bytes that do
                // not exist.
                byte[] part = new byte[1024];
                Array.Copy(bufor, i, part, 0, part.Length);
                load.dataOut.Add(part);
            }
            // Both steps go into ciList so that the tick can report them once they end. The boot
            // switch is queued ahead of the image load.
            ciList.Add(boot);
            ciList.Add(load);
            lock (ss.listCommandQuery) ss.listCommandQuery.Add(boot);
            lock (ss.listCommandQuery) ss.listCommandQuery.Add(load);

            // These queries are queued after the load, so the version and MD5 are read again once
            // the update has been sent.
            UpdateDisplayStart(textBoxProgSW, new byte[] { CommandProgrammer.CMD_PROG, CommandProgrammer.CMD_PROG_READSW });
            UpdateDisplayStart(buttonAktualizujFW, new byte[] { CommandProgrammer.CMD_PROG, CommandProgrammer.CMD_PROG_READSW_MD5 });
        }

        private void buttonDeviceReadID_Click(object sender, EventArgs e)
        {
            // The ID and the parameter page are queued together; the tick fills the ID box, the
            // tree and, when a chip is found, the device fields.
            UpdateDisplayStart(textBoxDeviceID, new byte[] { CommandProgrammer.CMD_NAND, CommandProgrammer.CMD_NAND_READID });
            UpdateDisplayStart(treeViewDevice, new byte[] { CommandProgrammer.CMD_NAND, CommandProgrammer.CMD_NAND_READ_ONFI });
        }

        private void dataGridViewDeviceList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The header row reports index -1.
            if (e.RowIndex < 0)
                return;

            DataGridViewCellCollection row = dataGridViewDeviceList.Rows[e.RowIndex].Cells;
            textBoxDeviceID.Text = row["Column3"].Value.ToString();
            onfi.DeviceManufacturer = row["Column1"].Value.ToString();
            onfi.DeviceModel = row["Column2"].Value.ToString();
            onfi.Technology = row["Column4"].Value.ToString();
            // The numeric cells go through Convert.ToInt32, so an empty cell becomes 0.
            onfi.TargetCount = Convert.ToInt32(row["Column5"].Value);
            onfi.LUNCount = Convert.ToInt32(row["Column6"].Value);
            onfi.BlockPerLUN = Convert.ToInt32(row["Column7"].Value);
            onfi.PagesPerBlock = Convert.ToInt32(row["Column8"].Value);
            onfi.PageSizeBytes = Convert.ToInt32(row["Column9"].Value);
            onfi.SpareSizeBytes = Convert.ToInt32(row["Column10"].Value);
            onfi.Algorithm = row["Column11"].Value.ToString();
            onfi.ECC = Convert.ToInt32(row["Column13"].Value);
            PokazUrzadzenie();
        }

        /// <summary>
        /// Shows the chip in onfi in the device fields; the next job builds the map for it, and
        /// the page addresses of the viewer and of the read-page group follow its geometry.
        /// </summary>
        private void PokazUrzadzenie()
        {
            textBoxDeviceManufacturer.Text = onfi.DeviceManufacturer;
            textBoxDeviceModel.Text = onfi.DeviceModel;
            textBoxDeviceTechnology.Text = onfi.Technology;
            comboBoxDeviceAlgorithm.Text = onfi.Algorithm;
            textBoxDeviceTargetCount.Text = onfi.TargetCount.ToString();
            textBoxDeviceLUNCount.Text = onfi.LUNCount.ToString();
            textBoxDeviceLUNSizeBlock.Text = onfi.BlockPerLUN.ToString();
            textBoxDeviceBlockSizePages.Text = onfi.PagesPerBlock.ToString();
            textBoxDevicePageSizeBytes.Text = onfi.PageSizeBytes + "+" + onfi.SpareSizeBytes;
            textBoxDeviceECC.Text = onfi.ECC.ToString();
            toolStripStatusLabelDevice.Text = onfi.DeviceModel;
            // Clearing map makes UruchomProces build a new one for this geometry.
            map = null;

            // one past each end, so that the viewer's handler wraps
            numericUpDownViewerTarget.Maximum = onfi.TargetCount + 1;
            // The viewer ranges stop one past the last index. For example, with 64 pages a block
            // the maximum is 64, and the viewer's handler turns 64 back into 0.
            numericUpDownViewerLUN.Maximum = onfi.LUNCount;
            numericUpDownViewerBlock.Maximum = onfi.BlockPerLUN;
            numericUpDownViewerPage.Maximum = onfi.PagesPerBlock;
            // The read-page group uses the last real index instead, so 64 pages give the range
            // 0..63.
            numericUpDownReadLUN.Maximum = onfi.LUNCount - 1;
            numericUpDownReadBlock.Maximum = onfi.BlockPerLUN - 1;
            numericUpDownReadPageInBlock.Maximum = onfi.PagesPerBlock - 1;

            groupBoxDevice.Text = "Память: " + onfi.DeviceManufacturer + " " + onfi.DeviceModel;
        }

        private void numericUpDownReadPage_ValueChanged(object sender, EventArgs e)
        {
            int lun = (int)numericUpDownReadLUN.Value;
            int block = (int)numericUpDownReadBlock.Value;
            int page = (int)numericUpDownReadPageInBlock.Value;
            // The frame is the two command bytes, two target-address bytes, the encoded flash
            // address, and then the page-plus-spare length low byte first. For example, 2048+64 =
            // 2112 gives 0x40, 0x08.
            byte[] tartaddr = onfi.GetConfigAdressPage(lun, block, page);
            byte[] flashaddr = onfi.EncodeAdressPage(lun, block, page);

            byte[] readgo = new byte[4 + flashaddr.Length + 2];
            readgo[0] = CommandProgrammer.CMD_NAND;
            readgo[1] = CommandProgrammer.CMD_NAND_READPAGE;
            readgo[2] = tartaddr[0];
            readgo[3] = tartaddr[1];
            flashaddr.CopyTo(readgo, 4);
            readgo[4 + flashaddr.Length + 0] = (byte)((onfi.PageSizeBytes + onfi.SpareSizeBytes) % 256);
            readgo[4 + flashaddr.Length + 1] = (byte)((onfi.PageSizeBytes + onfi.SpareSizeBytes) / 256);

            textBoxReadPage.Text = BitConverter.ToString(flashaddr).Replace("-", " ");
            UpdateDisplayStart(richTextBoxPageArea, readgo);
        }

        private void buttonTransferOdczytajPamiec_Click(object sender, EventArgs e)
        {
            // Reading needs an open port; the check comes before the save dialog.
            if (!ss.spProg.IsOpen)
            {
                MessageBox.Show("Подключитесь к программатору, чтобы прочитать память");
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "*.bin|*.bin|*.*|*.*";
            sfd.FileName = textBoxTransferFileRead.Text;
            if (sfd.ShowDialog() != DialogResult.OK)
                return;

            textBoxTransferFileRead.Text = sfd.FileName;
            // Mode 0 is the read job, and the chosen file name is left in textBoxTransferFileRead.
            UruchomProces(0, "Чтение");
        }

        private void buttonTransferWeryfikujPamiec_Click(object sender, EventArgs e)
        {
            if (!ss.spProg.IsOpen)
            {
                MessageBox.Show("Подключитесь к программатору, чтобы проверить память");
                return;
            }

            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "*.bin|*.bin|*.*|*.*";
            of.FileName = textBoxTransferFileRead.Text;
            if (of.ShowDialog() != DialogResult.OK)
                return;

            textBoxTransferFileRead.Text = of.FileName;
            // Mode 3 is verification, against the file picked into the same box that reading uses.
            UruchomProces(3, "Проверка");
        }

        /// <summary>
        /// Starts the job of the given mode on a new worker, as the program and erase buttons do.
        /// </summary>
        private void UruchomProces(int mode, string zadanie)
        {
            // The map is built only when missing, and it is reused until PokazUrzadzenie clears
            // it.
            if (map == null)
                map = new NAND_Map(onfi);

            toolStripStatusLabelZadanie.Text = zadanie;
            richTextBoxTransferLOG.Text = "";

            // The cancel flag is reset before the worker starts, so a cancel left from an earlier
            // job does not stop this one.
            NANDProcessCancel = false;
            NANDProcessMode = mode;
            // Each job gets a new worker with only DoWork attached. Results reach the window
            // through the shared fields that the timer tick reads.
            bwNANDProcess = new BackgroundWorker();
            bwNANDProcess.DoWork += new DoWorkEventHandler(BwNANDProcess_DoWork);
            bwNANDProcess.RunWorkerAsync();
        }

        private void buttonTransferOpenFile_Click(object sender, EventArgs e)
        {
            // The dialog only stores the chosen path; no job starts.
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "*.bin|*.bin|*.*|*.*";
            of.FileName = textBoxTransferFileProgram.Text;
            if (of.ShowDialog() == DialogResult.OK)
                textBoxTransferFileProgram.Text = of.FileName;
        }

        private void buttonTransferSaveFile_Click(object sender, EventArgs e)
        {
            // Like the read button's dialog, but only the path is kept.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "*.bin|*.bin|*.*|*.*";
            sfd.FileName = textBoxTransferFileRead.Text;
            if (sfd.ShowDialog() == DialogResult.OK)
                textBoxTransferFileRead.Text = sfd.FileName;
        }
    }
}
