/*
 * Runs the job chosen by NANDProcessMode on the background worker thread, from 0 for a full read
 * to 7 for ECC image analysis. A mode without a case does nothing.
 */
using System;

using System.Windows.Forms;

namespace NANDLite
{
    partial class Form1 : Form
    {
        private void BwNANDProcess_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                switch (NANDProcessMode)
                {
                    case 0: NANDReadAll(); 
                        break;          //Read
                    case 1: NANDProgramAll(); 
                        break;          //Program
                    case 2: NANDEraseAll(); 
                        break;          //Erase
                    case 3: NANDVerifyAll(); 
                        break;          //Verify
                    case 4: ImageAnalyze();
                        break;          //ImageAnalyze
                    case 5: D5500_Repair();
                        break;
                    case 6: D5500_Prepare();
                        break;
                    case 7: ImageAnalyzeECC();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception ends the job and is only written to the process log; it is not
                // rethrown.
                listNANDProcessLOG.Add("Error: \r\n" + ex.Message);
            }
        }
    }
}
