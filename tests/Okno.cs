/*
 * Starts two Python scripts from stubs/: a programmer that serves a file path inside a per-process
 * temp folder, and an upload server on a loopback port. It then writes a settings file that points
 * the program at that server, and runs one Form1 on its own STA thread, which xUnit shares across
 * every class in the "Okno" collection. Tests reach the form's private fields and handlers through
 * reflection, and each such access is marshalled onto the UI thread with Invoke. A background
 * thread posts Odpowiedz to the UI thread every 200 ms, which answers each new dialog from a
 * queue, so an answer must be queued before the click that opens its dialog.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NANDLite.Tests
{
    /// <summary>
    /// The collection name binds every class marked [Collection("Okno")] to one shared Okno, so
    /// those tests run one after another against the same window and processes.
    /// </summary>
    [CollectionDefinition("Okno")]
    public class OknoKolekcja : ICollectionFixture<Okno> { }

    /// <summary>
    /// One Form1 for all tests, on a UI thread of its own, with the stand-ins of stubs/ running:
    /// the programmer on a port path of its own and the upload server on a free port, to which
    /// the settings point. Dialogs the handlers open are answered from a queue.
    /// </summary>
    public sealed class Okno : IDisposable
    {
        /// <summary>
        /// Instance members of either visibility; used for every reflective lookup of form, dialog
        /// and file dialog internals.
        /// </summary>
        const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public Form1 Form;
        /// <summary>
        /// The process id keeps concurrent runs in separate folders, and the trailing slash lets
        /// the other paths below be built by plain concatenation.
        /// </summary>
        public readonly string Katalog = Path.Combine(Path.GetTempPath(), "nandlite-test-" + Process.GetCurrentProcess().Id) + "/";
        /// <summary>
        /// File path passed to programmer.py as its port and typed into the form's port box by
        /// Polacz.
        /// </summary>
        public readonly string Port;
        /// <summary>
        /// Root folder passed to upload_server.py; the server tests read uploaded chunks and
        /// reports straight from it.
        /// </summary>
        public readonly string Magazyn;
        /// <summary>
        /// Message box texts in the order they were first seen; appended on the UI thread under a
        /// lock on the list itself.
        /// </summary>
        public readonly List<string> Komunikaty = new List<string>();
        /// <summary>
        /// Tests enqueue on their own thread and the UI thread dequeues, hence a concurrent queue.
        /// </summary>
        readonly ConcurrentQueue<Action<Form>> odpowiedzi = new ConcurrentQueue<Action<Form>>();
        /// <summary>
        /// Pairs each open dialog with the answer it was given; read and written only inside
        /// Odpowiedz, on the UI thread.
        /// </summary>
        readonly Dictionary<Form, Action<Form>> przydzielone = new Dictionary<Form, Action<Form>>();
        readonly string stubs;
        Process programator, serwer;
        /// <summary>
        /// Set by Dispose to end the dialog thread's loop.
        /// </summary>
        bool koniec;

        public Okno()
        {
            Directory.CreateDirectory(Katalog);
            Port = Katalog + "tty";
            Magazyn = Katalog + "serwer/";
            stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary's folder, one parent at a time, until a folder holding
            // stubs/programmer.py is found.
            while (!File.Exists(Path.Combine(stubs, "stubs", "programmer.py")))
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            stubs = Path.Combine(stubs, "stubs") + "/";

            // Binding to port 0 makes the OS pick a free loopback port, which is released at once
            // so the server script can bind it.
            TcpListener wolny = new TcpListener(IPAddress.Loopback, 0);
            wolny.Start();
            int portSerwera = ((IPEndPoint)wolny.LocalEndpoint).Port;
            wolny.Stop();
            // Uruchom blocks until the script prints its ready line, so the server is listening
            // before the form starts.
            serwer = Uruchom("upload_server.py", "--port " + portSerwera + " --root " + Magazyn);
            UruchomProgramator("");

            // This is the same settings file StartTests reads back as the program's own, so the
            // serwer address must be in place before Form1 is constructed below.
            string cfg = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/NANDLite/";
            Directory.CreateDirectory(cfg);
            File.WriteAllText(cfg + "NandLite.cfg", "<Параметры><serwer>http://127.0.0.1:" + portSerwera + "/NANDLite/</serwer></Параметры>");

            // The constructor returns only once the form has been shown, so Form is set and has a
            // handle that Invoke and BeginInvoke can use.
            ManualResetEvent gotowe = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Form = new Form1();
                Form.Shown += (s, e) => gotowe.Set();
                Application.Run(Form);
            });
            // WinForms and its file dialogs need an STA thread; marking it as a background thread
            // keeps a message loop still running from holding the test process open.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            gotowe.WaitOne();

            // BeginInvoke does not wait for Odpowiedz to run, and any exception from posting is
            // ignored so the loop keeps polling until Dispose sets koniec.
            Thread dialogi = new Thread(() =>
            {
                while (!koniec)
                {
                    Thread.Sleep(200);
                    try { Form.BeginInvoke(new Action(Odpowiedz)); } catch (Exception) { }
                }
            });
            dialogi.IsBackground = true;
            dialogi.Start();
        }

        /// <summary>
        /// The old process is killed and waited for, so it has ended before a new one is started on
        /// the same port path with the given options.
        /// </summary>
        void UruchomProgramator(string opcje)
        {
            if (programator != null)
            {
                programator.Kill();
                programator.WaitForExit();
            }
            programator = Uruchom("programmer.py", "--port " + Port + " " + opcje);
        }

        /// <summary>
        /// Runs the script with python3 and reads its first stdout line, which must start with
        /// "ready"; if it does not, the assertion fails and the fixture cannot be built.
        /// </summary>
        Process Uruchom(string skrypt, string argumenty)
        {
            ProcessStartInfo psi = new ProcessStartInfo("python3", stubs + skrypt + " " + argumenty);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            Process p = Process.Start(psi);
            string linia = p.StandardOutput.ReadLine();
            Assert.StartsWith("ready", linia);
            return p;
        }

        /// <summary>
        /// The next dialog: a file dialog gets this name and its OK button.
        /// </summary>
        public void Plik(string nazwa)
        {
            // Runs on the UI thread with the dialog's form: it reaches the FileDialog through the
            // form's "owner" field, sets the full path with the dialog's internal
            // SetFileAndDirectory, and then clicks its open/save button.
            Dialog(f =>
            {
                // the dialog moves to the file's folder and takes its name
                object fd = Pole(f, "owner");
                typeof(FileDialog).GetMethod("SetFileAndDirectory", BF).Invoke(fd, new object[] { nazwa });
                ((Button)Pole(fd, "openSaveButton")).PerformClick();
            });
        }

        /// <summary>
        /// Answers go to new dialogs in the order those dialogs are first seen, one answer to each
        /// dialog.
        /// </summary>
        public void Dialog(Action<Form> odpowiedz)
        {
            odpowiedzi.Enqueue(odpowiedz);
        }

        // Each new dialog takes the next answer, given once at the next look, when it is ready;
        // message boxes are answered with their first button and their texts kept
        void Odpowiedz()
        {
            try
            {
                // The list is a copy, because answering a dialog can close it while the loop is
                // still going over the open forms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == Form || !f.Visible)
                        continue;
                    Action<Form> odpowiedz;
                    // A dialog paired on an earlier look gets its answer now, one tick after
                    // pairing, which gives it time to finish showing.
                    if (przydzielone.TryGetValue(f, out odpowiedz))
                    {
                        // For a dialog that is not a message box, the answer is swapped for a
                        // no-op before it runs, so it is given once; a message box keeps its click
                        // and gets it again on each look until it closes.
                        if (f.GetType().GetField("msgbox_text", BF) == null)
                            przydzielone[f] = m => { };
                        odpowiedz(f);
                    }
                    else if (f.GetType().GetField("msgbox_text", BF) != null)
                    {
                        lock (Komunikaty)
                            Komunikaty.Add((string)Pole(f, "msgbox_text"));
                        przydzielone[f] = m => ((Button[])Pole(m, "buttons"))[0].PerformClick();
                    }
                    else if (odpowiedzi.TryDequeue(out odpowiedz))
                        przydzielone[f] = odpowiedz;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are printed and swallowed so they never reach the UI thread's message
                // loop.
                Console.WriteLine("Odpowiedz: " + ex);
            }
        }

        public void Polacz()
        {
            // Connect counts as done once the software version box is filled and the link's
            // command queue has drained.
            UI(() => Pole<ComboBox>("comboBoxProgPort").Text = Port);
            Kliknij("buttonProgPortConnect_Click");
            Czekaj(() => Tekst("textBoxProgSW") != "" && UI(() => Pole<NANDLite>("ss").listCommandQuery.Count) == 0);
        }

        public void Rozlacz()
        {
            // The connect handler toggles the port, so it is clicked only while the port is open;
            // clicking on a closed port would connect instead.
            if (UI(() => Pole<NANDLite>("ss").spProg.IsOpen))
                Kliknij("buttonProgPortConnect_Click");
        }

        /// <summary>
        /// A fresh chip: the stand-in restarted with these options, the port opened again.
        /// </summary>
        public void Programator(string opcje)
        {
            // The port is closed before the process behind it is replaced, and opened again
            // afterwards.
            Rozlacz();
            UruchomProgramator(opcje);
            Polacz();
        }

        /// <summary>
        /// Read ID, done once the tree shows the ONFI page.
        /// </summary>
        public void CzytajID()
        {
            // Clearing the tree first makes the wait below see this read's result, not a tree left
            // from an earlier one.
            UI(() => Pole<TreeView>("treeViewDevice").Nodes.Clear());
            Kliknij("buttonDeviceReadID_Click");
            Czekaj(() => UI(() => Pole<TreeView>("treeViewDevice").Nodes.Count) > 0);
        }

        /// <summary>
        /// A click on the chip list's row of this model.
        /// </summary>
        public void Wiersz(string model)
        {
            UI(() =>
            {
                DataGridView dgv = Pole<DataGridView>("dataGridViewDeviceList");
                // First throws if no row has this model in Column2; the handler then gets column 0
                // of the row that was found.
                int n = dgv.Rows.Cast<DataGridViewRow>().First(r => r.Cells["Column2"].Value.ToString() == model).Index;
                typeof(Form1).GetMethod("dataGridViewDeviceList_CellClick", BF).Invoke(Form, new object[] { dgv, new DataGridViewCellEventArgs(0, n) });
            });
        }

        /// <summary>
        /// Walks from the runtime type up through its base types with DeclaredOnly, so private
        /// fields declared in a base class are found too; throws MissingFieldException if no type
        /// declares the name. It does not switch threads, so callers wrap it in UI.
        /// </summary>
        public static object Pole(object o, string nazwa)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(nazwa, BF | BindingFlags.DeclaredOnly);
                if (fi != null)
                    return fi.GetValue(o);
            }
            throw new MissingFieldException(nazwa);
        }

        public T UI<T>(Func<T> f)
        {
            // Invoke blocks until f has run on the UI thread and returns its result.
            return (T)Form.Invoke(f);
        }

        public void UI(Action a)
        {
            Form.Invoke(a);
        }

        public T Pole<T>(string nazwa)
        {
            // The cast runs on the UI thread, and it throws if the field does not hold a T.
            return UI(() => (T)Pole(Form, nazwa));
        }

        public void Ustaw(string nazwa, object wartosc)
        {
            // Looked up on Form1 itself, so unlike Pole it does not find private fields of base
            // classes.
            UI(() => typeof(Form1).GetField(nazwa, BF).SetValue(Form, wartosc));
        }

        public object Wywolaj(string metoda, params object[] argumenty)
        {
            // Reflection wraps any exception from the method in a TargetInvocationException.
            return UI(() => typeof(Form1).GetMethod(metoda, BF).Invoke(Form, argumenty));
        }

        /// <summary>
        /// A click: the handler with a null sender and empty arguments.
        /// </summary>
        public void Kliknij(string handler)
        {
            Wywolaj(handler, null, EventArgs.Empty);
        }

        public string Tekst(string kontrolka)
        {
            // Reads Text through reflection so any object with a Text property works, including
            // tool strip items, which are not controls.
            return UI(() => { object o = Pole(Form, kontrolka); return (string)o.GetType().GetProperty("Text").GetValue(o, null); });
        }

        /// <summary>
        /// Polls every 100 ms on the calling thread and throws TimeoutException once the deadline
        /// passes; for example, sekundy = 120 allows about 1200 polls.
        /// </summary>
        public static void Czekaj(Func<bool> warunek, int sekundy = 60)
        {
            DateTime koniec = DateTime.Now.AddSeconds(sekundy);
            while (!warunek())
            {
                if (DateTime.Now > koniec)
                    throw new TimeoutException();
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            // The order is: stop the dialog loop, close the form, kill both scripts while ignoring
            // errors such as an already ended process, then delete the temp folder with everything
            // in it.
            koniec = true;
            try { UI(() => Form.Close()); } catch (Exception) { }
            foreach (Process p in new[] { programator, serwer })
                try { p.Kill(); } catch (Exception) { }
            Directory.Delete(Katalog, true);
        }
    }
}
