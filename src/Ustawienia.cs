/*
 * Serializable data holders for application settings, a language description and per-file records.
 * All of them use public fields and public parameterless constructors, the shape XmlSerializer
 * needs. The parameterless constructors set the defaults. FileTransfer's string constructor probes
 * the named file on disk to fill in its size and last access time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Xml.Serialization;

namespace NANDLite
{
    [Serializable]
    public class Ustawienia
    {
        public string mail;

        public string Language;
        public List<FileTransfer> listFileTransfer;

        public string id;
        public bool sendDebugInfo;
        public List<string> listDebugInfo;
        // base address of the upload server; runs and tests point it at this machine
        public string serwer;

        public Ustawienia()
        {
            mail = @"mail@domena.pl";
            Language = "Polish";
            listFileTransfer = new List<FileTransfer>();
            listDebugInfo = new List<string>();
            // The id is the current tick count as a decimal string, so it is time-based, and two
            // instances created within the same tick get the same value.
            id = DateTime.Now.Ticks.ToString();
            sendDebugInfo = true;
            serwer = @"http://203.0.113.10:8080/NANDLite/";
        }

    }

    [Serializable]
    public class Language
    {
        public string Jezyk;
        public string Version;
        public string Date;
        public Menu menu;
        
        public Language()
        {
            Jezyk = "Polish";
            Version = "v1.0";
            Date = "2017-02-05";
            menu = new Menu();
            
        }

        public class Menu
        {
            public string plikToolStripMenuItem;
            public Menu()
            {
                plikToolStripMenuItem = @"Файл";
                

            }
        }
    }

    [Serializable]
    public class FileTransfer
    {
        public string filename;
        public string id;
        public long size;
        public int statusCode;
        public string statusMsg;

        public DateTime dtLastAccess;

        public List<string> listHash;

        /// <summary>
        /// Leaves every field at its type default: listHash stays null and size is 0, unlike the
        /// probing constructor.
        /// </summary>
        public FileTransfer() { }

        public FileTransfer(string _filename)
        {
            filename = _filename;
            id = @"---";
            listHash = new List<string>();
            // A size of -1 marks a file that could not be opened, because the assignment at Length
            // is skipped when the open throws.
            size = -1;
            FileStream f = null;
            try
            {
                f = new FileStream(filename, FileMode.Open, FileAccess.Read);
                size = f.Length;
                f.Close();
                dtLastAccess = File.GetLastAccessTime(filename);
                statusMsg = @"Готов к анализу";
            }
            catch (Exception ex)
            {
                // On any failure, such as a missing file or denied access, the message is "ERR: "
                // plus the exception text, and dtLastAccess keeps its default value.
                statusMsg = "ERR: " + ex.Message;
            }
            // statusCode is 0 on both paths, so only statusMsg and size show whether the probe
            // worked.
            statusCode = 0;
        }
    }

}
