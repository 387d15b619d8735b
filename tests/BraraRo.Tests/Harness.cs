using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraraRo.Tests
{
    /// <summary>
    /// Runs the program's forms on one UI thread, the way the program runs them, and answers the
    /// modal screens it opens: When(...) acts on the next screen of a type once it shows.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly List<KeyValuePair<Type, Action<Form>>> pending = new List<KeyValuePair<Type, Action<Form>>>();
        static Control marshal;
        static Exception failure;

        static Ui()
        {
            Thread t = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 50;
                timer.Tick += (s, e) => answer();
                timer.Start();
                marshal = new Control();
                marshal.CreateControl();
                foreach (Action a in work.GetConsumingEnumerable()) a();
            });
            t.IsBackground = true;
            t.Start();
        }

        public static void Run(Action action)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            failure = null;
            work.Add(() =>
            {
                try { action(); }
                catch (Exception e) { failure = failure ?? e; }
                finally
                {
                    foreach (Form f in new List<Form>(openForms())) f.Dispose();
                    pending.Clear();
                    done.Set();
                }
            });
            if (!done.WaitOne(60000))
            {
                // A screen nobody answers, often after a failed check: close them all so that the next
                // test has the thread.
                failure = failure ?? new TimeoutException("the screens did not finish in time");
                marshal.BeginInvoke(new MethodInvoker(closeAll));
                done.WaitOne(10000);
            }
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        static void closeAll()
        {
            foreach (Form f in new List<Form>(openForms())) f.Close();
        }

        public static void When<T>(Action<T> act) where T : Form
        {
            pending.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => act((T)f)));
        }

        static IEnumerable<Form> openForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        static void answer()
        {
            for (int i = 0; i < pending.Count; i++)
            foreach (Form f in new List<Form>(openForms()))
            {
                if (f.GetType() != pending[i].Key || !f.Visible || !f.Modal) continue;
                Action<Form> act = pending[i].Value;
                pending.RemoveAt(i);
                // Posted, not run in the tick: a screen that the action opens needs the timer again.
                f.BeginInvoke(new MethodInvoker(() =>
                {
                    try { act(f); }
                    catch (Exception e)
                    {
                        failure = failure ?? e;
                        closeAll();
                    }
                }));
                return;
            }
        }

        public static T Get<T>(Control parent, string name) where T : Control
        {
            return Field<T>(parent, name);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static string Text(Control parent, string name)
        {
            return Get<Control>(parent, name).Text;
        }

        /// <summary>
        /// A click on the control, as the user makes it.
        /// </summary>
        public static void Click(Control parent, string name)
        {
            Click(Get<Control>(parent, name));
        }

        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Types the text into the box and presses Enter.
        /// </summary>
        public static void Enter(Control parent, string name, string text)
        {
            Control c = Get<Control>(parent, name);
            c.Text = text;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { new KeyPressEventArgs('\r') });
        }
    }

    /// <summary>
    /// The PDA server stand-in on a free port of 127.0.0.1, started fresh for each test, and the
    /// program's files beside the executable reset to a new installation pointed at it.
    /// </summary>
    class Server : IDisposable
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(FrmMain).Assembly.Location);

        public int Port;
        Process process;
        public readonly List<string> Output = new List<string>();

        public Server()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();

            ODBCinterface queue = new ODBCinterface(Path.Combine(Dir, "doklady.sdf"), true);
            queue.updSQL("DELETE FROM D");
            queue.updSQL("DELETE FROM Dpol");
            queue.updSQL("DELETE FROM EAN");
            queue.Dispose();
            File.Delete(Path.Combine(Dir, "static.sdf"));
            Configuration conf = new Configuration();
            conf.pdaServerIP = "127.0.0.1";
            conf.pdaServerPort = Port;
            conf.saveConf();
        }

        public Server Start()
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "pdaserver.exe " + Port);
            psi.WorkingDirectory = Dir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.StandardOutputEncoding = System.Text.Encoding.UTF8;
            process = Process.Start(psi);
            ManualResetEvent ready = new ManualResetEvent(false);
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (Output) Output.Add(e.Data);
                if (e.Data.StartsWith("listening")) ready.Set();
            };
            process.BeginOutputReadLine();
            Assert.True(ready.WaitOne(30000), "the server did not start");
            return this;
        }

        public string Printed()
        {
            lock (Output) return string.Join("\n", Output);
        }

        public void Stop()
        {
            if (process == null) return;
            process.Kill();
            process.WaitForExit();
            process = null;
        }

        public void Dispose() { Stop(); }

        /// <summary>
        /// The main menu as the program starts it, after a full sync from the server.
        /// </summary>
        public static FrmMain SyncedMenu()
        {
            FrmMain main = new FrmMain(new string[0]);
            main.Show();
            Ui.When<FrmOffline>(f =>
            {
                Ui.Click(f, "btnCommUpdateAll");
                Ui.Click(f, "btnBack");
            });
            Ui.Click(main, "pnlSync");
            return main;
        }
    }
}
