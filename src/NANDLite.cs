using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;

namespace NANDLite
{
    /// <summary>
    /// Owns the serial link to the programmer and a background loop that sends queued commands one
    /// at a time, always taking the front of the list.
    /// </summary>
    public class NANDLite
    {
        int countTest;
        /// <summary>
        /// Index 0 is the command in flight; the worker removes it just before setting its final
        /// status. Adding and removing take the list's lock.
        /// </summary>
        public List<CommandItem> listCommandQuery;
        /// <summary>
        /// Counters are incremented only by the worker, once per finished command.
        /// </summary>
        public int listCommandDoneSuccess;
        public int listCommandDoneError;
        public SerialPort spProg;

        BackgroundWorker bwWorker;

        public NANDLite()
        {
            countTest = 0;
            this.listCommandQuery = new List<CommandItem>();
            this.spProg = new SerialPort();
            this.spProg.WriteTimeout = 10000;
            this.spProg.ReadTimeout = 10000;
            // Incoming frames wait in this driver buffer until ReadFromProg polls BytesToRead and
            // reads them.
            this.spProg.ReadBufferSize = 15000000;

            bwWorker = new BackgroundWorker();
            bwWorker.DoWork += BwWorker_DoWork;
            // The worker starts with the object and runs for the life of the process; it does
            // nothing until the port is open and the queue is not empty.
            bwWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Formatage de l'en-tête
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private byte[] FormatHeader(byte[] command)
        {
            // Header frame: 0x01, one length byte, the command bytes, then 4 checksum bytes. A
            // 3-byte command gives a 9-byte frame. The length keeps only its low 8 bits, so
            // commands must stay under 256 bytes.
            byte[] tampon = new byte[2 + command.Length + 4];
            Crc32 crc = new Crc32();
            byte[] crcData = crc.ComputeChecksumBytes(command);

            tampon[0] = ASCIITable.SOH;
            tampon[1] = (byte)command.Length;
            for (int i = 0; i < command.Length; i++)
                tampon[2 + i] = command[i];
            // The trailer has room for exactly 4 bytes, so the checksum must be 4 bytes long.
            for (int i = 0; i < crcData.Length; i++)
                tampon[2 + command.Length + i] = crcData[i];

            return tampon;
        }

        /// <summary>
        /// Formatage des données
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte[] FormatData(byte[] data)
        {
            // Data frame: 0x02, a two-byte big-endian length, the payload, then 4 checksum bytes.
            // A 300-byte payload gives length bytes 0x01 0x2C and a 307-byte frame. Payloads must
            // stay under 65536 bytes.
            byte[] tampon = new byte[3 + data.Length + 4];
            Crc32 crc = new Crc32();
            byte[] crcData = crc.ComputeChecksumBytes(data);

            tampon[0] = ASCIITable.STX;
            tampon[1] = (byte)(data.Length >> 8);
            tampon[2] = (byte)(data.Length);
            for (int i = 0; i < data.Length; i++)
                tampon[3 + i] = data[i];
            for (int i = 0; i < crcData.Length; i++)
                tampon[3 + data.Length + i] = crcData[i];

            return tampon;
        }

        /// <summary>
        /// Ecriture sur le port série Prog
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        private bool WriteToProg(byte[] buf)
        {
            try
            {
                // A write that returns but took longer than WriteTimeout also counts as a failure.
                // Any exception, such as a closed port or a timeout, returns false.
                DateTime startWriteProg = DateTime.Now;
                this.spProg.Write(buf, 0, buf.Length);
                if ((DateTime.Now - startWriteProg).TotalMilliseconds > this.spProg.WriteTimeout)
                {
                    // Erreur ecriture upper car time out
                    return false;
                }
                else
                {
                    // Ecriture OK
                    return true;
                }
            }
            catch (Exception)
            {
            }
            // Erreur ecriture lower car port non ouvert...
            return false;
        }

        /// <summary>
        /// Attente retour de l'interface
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        private int ReadFromProg(ref byte[] buf)
        {
            // Returns 0 when a whole frame was read into buf, 0x18 or 0x04 when one control byte
            // arrived, and -1 on timeout, an unknown header byte, a wrong checksum or an exception.
            // A single ReadTimeout budget covers the whole frame, because startCom is never reset.
            try
            {
                // Lancement de la temporisation
                DateTime startCom = DateTime.Now;
                TimeSpan ts = DateTime.Now - startCom;

                // Controle des données entrantes
                while ((ts.TotalMilliseconds < this.spProg.ReadTimeout) && (this.spProg.BytesToRead < 1))
                    ts = DateTime.Now - startCom;
                // Cas MOA : on time out
                if (ts.TotalMilliseconds >= this.spProg.ReadTimeout)
                    return -1;

                byte header = (byte)this.spProg.ReadByte();

                int length;
                switch (header)
                {
                    // 0x04 is the same end byte the worker sends after a request. The worker
                    // treats it as the normal end of the reply stream and treats 0x18 as a
                    // failure.
                    case ASCIITable.CAN:
                        return ASCIITable.CAN;
                    case ASCIITable.EOT:
                        return ASCIITable.EOT;
                    // Type 1 matches the FormatHeader layout and has a one-byte length.
                    case ASCIITable.SOH:
                        // On attend la longueur à recevoir
                        while ((ts.TotalMilliseconds < this.spProg.ReadTimeout) && (this.spProg.BytesToRead < 1))
                            ts = DateTime.Now - startCom;
                        // Cas MOA : on time out
                        if (ts.TotalMilliseconds >= this.spProg.ReadTimeout)
                            return -1;

                        length = (byte)this.spProg.ReadByte();
                        break;
                    // Type 2 matches the FormatData layout and has a two-byte big-endian length.
                    case ASCIITable.STX:
                        // On attend la longueur à recevoir
                        while ((ts.TotalMilliseconds < this.spProg.ReadTimeout) && (this.spProg.BytesToRead < 2))
                            ts = DateTime.Now - startCom;
                        // Cas MOA : on time out
                        if (ts.TotalMilliseconds >= this.spProg.ReadTimeout)
                            return -1;

                        length = (byte)this.spProg.ReadByte();
                        length <<= 8;
                        length += (byte)this.spProg.ReadByte();
                        break;
                    default:
                        return -1;
                }



                // On attend la donnée principale
                while ((ts.TotalMilliseconds < this.spProg.ReadTimeout) && (this.spProg.BytesToRead < length))
                    ts = DateTime.Now - startCom;
                // Cas MOA : on time out
                if (ts.TotalMilliseconds >= this.spProg.ReadTimeout)
                    return -1;

                // Lecture de la réponse
                buf = new byte[length];
                // BytesToRead is already at least length here, so one Read call is expected to
                // return the whole payload.
                this.spProg.Read(buf, 0, buf.Length);

                // On attend le crc
                while ((ts.TotalMilliseconds < this.spProg.ReadTimeout) && (this.spProg.BytesToRead < 4))
                    ts = DateTime.Now - startCom;
                // Cas MOA : on time out
                if (ts.TotalMilliseconds >= this.spProg.ReadTimeout)
                    return -1;

                // The 4 trailer bytes are consumed so that the next read starts on a header byte.
                byte[] crcData = new byte[4];
                this.spProg.Read(crcData, 0, crcData.Length);
                // A frame whose checksum does not match its payload is not taken.
                if (BitConverter.ToInt32(crcData, 0) != BitConverter.ToInt32(new Crc32().ComputeChecksumBytes(buf), 0))
                    return -1;

                return 0;
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// Order per command: the header frame, each dataOut frame, then a single 0x04 byte. After
        /// that comes one reply frame into ci.response, then data frames until a control byte
        /// arrives. The first failure skips every later step.
        /// </summary>
        private void BwWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CommandItem ci;

            while (true)
            {
                if (this.spProg.IsOpen && listCommandQuery.Count > 0)
                {
                    // Recuperation de la première commande à traiter
                    ci = null;
                    // Guards against the list changing between the Count check and the index.
                    try { lock (listCommandQuery) ci = listCommandQuery[0]; } catch (Exception) { }

                    if (ci == null)
                        continue;

                    ci.SetQueryInProgress();

                    // Envoi de la requete
                    bool success = WriteToProg(FormatHeader(ci.request));

                    // En cas de données à envoyer
                    if (success)
                    {
                        // Setting i to Count stops the loop at the first data frame that fails to
                        // send.
                        for (int i = 0; i < ci.dataOut.Count; i++)
                        {
                            // Envoi de la requete suivante
                            success = WriteToProg(FormatData(ci.dataOut[i]));

                            // Gestion des erreurs
                            if (!success)
                                i = ci.dataOut.Count;
                        }
                    }

                    // En cas de fin de trame
                    if(success)
                    {
                        // A single 0x04 byte marks the end of the request.
                        success = WriteToProg(new byte[]{ ASCIITable.EOT });
                    }

                    // Réception de la première réponse

                    // Controle de l'écriture
                    if (success)
                    {
                        // The first reply must be a full frame (code 0). A control byte or a
                        // timeout here fails the command.
                        ci.codeResponse = ReadFromProg(ref ci.response);
                        if (ci.codeResponse < 0)
                            success = false;
                        if (ci.codeResponse > 0)
                            success = false;
                    }
                    if (success)
                    {
                        // Frames are appended in arrival order until a control byte or a timeout
                        // arrives. Only 0x04 ends the command with success.
                        ci.dataIn.Clear();
                        do
                        {
                            byte[] dataReceive = null;
                            ci.codeResponse = ReadFromProg(ref dataReceive);
                            if (ci.codeResponse == 0)
                                ci.dataIn.Add(dataReceive);
                        }
                        while (ci.codeResponse == 0);

                        // Controle de l'écriture
                        if (ci.codeResponse < 0)
                            success = false;
                        if (ci.codeResponse > 0)
                        {
                            if (ci.codeResponse == ASCIITable.EOT)
                            {
                                // Terminé avec succès
                            }
                            else
                                success = false;
                        }
                    }

                    // La commande a été traitée... On la retire de la liste
                    // before its status is set: a job adds its next command as soon as it sees this one end
                    lock (listCommandQuery) listCommandQuery.RemoveAt(0);

                    if (success)
                    {
                        // Succès !
                        ci.SetQuerySuccess();
                        this.listCommandDoneSuccess++;
                    }
                    else
                    {
                        // Erreur... Il faut nettoyer le lower
                        ci.SetQueryError();
                        this.listCommandDoneError++;
                        try
                        {
                            // Si le port est ouvert, purge des données
                            if (this.spProg.IsOpen)
                            {
                                // Waits one second for the programmer to stop sending, then
                                // discards everything received so the next command does not read
                                // leftover frames.
                                System.Threading.Thread.Sleep(1000);
                                byte[] buf1 = new byte[this.spProg.BytesToRead];
                                this.spProg.Read(buf1, 0, buf1.Length);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        private void spProg_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            return;
        }

        #region Gestion des ports de communication
        /// <summary>
        /// Port name and speed must be set on spProg before this is called. Exceptions from Open
        /// reach the caller.
        /// </summary>
        public bool Connect()
        {
            if (!spProg.IsOpen)
            {
                // Ouverture du port COM
                this.spProg.Open();
                // En cas de succès renvoyer true
                return spProg.IsOpen;
            }
            return true;
        }

        public bool Disconnect()
        {
            if (this.spProg.IsOpen)
                this.spProg.Close();

            // Also returns true when the port was already closed.
            return !spProg.IsOpen;
        }
        #endregion
    }
}
