/*
 * Drives the demo window from test code. It starts the reader_standin.py script on a unique
 * temporary path, points READER_PORTS at that path, then runs DemoGUI on a separate STA thread and
 * waits until the window is shown. All control access goes through Get and Do, which marshal onto
 * the window's thread with Invoke, while the script's standard output is gathered on another
 * thread into a locked list. READER_PORTS is process-wide, so the assembly runs its tests one at a
 * time. Dispose closes the window before it stops the script.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TWN4_NFC_Demo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NFCDemo.Tests
{
    /// <summary>
    /// Runs DemoGUI on its own STA thread against the reader stand-in, started as a child process
    /// on a fresh path that READER_PORTS names.
    /// </summary>
    sealed class GuiSession : IDisposable
    {
        public readonly DemoGUI Form;
        private readonly Thread uiThread;
        private readonly Process standIn;
        private readonly List<string> output = new List<string>();

        public GuiSession(string standInOptions = "", bool withReader = true)
        {
            // A new path for each session; when withReader is false nothing creates it, so the
            // port lookup finds no existing file.
            string port = Path.Combine(Path.GetTempPath(), "nfcdemo-test-" + Guid.NewGuid().ToString("N"));
            if (withReader)
            {
                standIn = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot(), "stubs", "reader_standin.py") + "\" \"" + port + "\" " + standInOptions)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                });
                standIn.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
                standIn.BeginOutputReadLine();
                // The script creates the path, and ReaderTools.GetTWNPortName drops candidates
                // that do not exist, so the window must not start before this. The wait gives up
                // after 10 s without failing.
                SpinWait.SpinUntil(() => File.Exists(port), 10000);
            }
            // Set before the UI thread starts, so any port lookup by the window reads this path.
            Environment.SetEnvironmentVariable("READER_PORTS", port);

            DemoGUI form = null;
            ManualResetEventSlim shown = new ManualResetEventSlim();
            uiThread = new Thread(() =>
            {
                form = new DemoGUI();
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            // Windows Forms needs a single-threaded apartment for its message loop.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            // Shown fires after the first display; start-up gets at most 30 s.
            Assert.True(shown.Wait(30000), "the window did not open");
            Form = form;
        }

        static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "reader_standin.py")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        public T Get<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
        }

        public T Find<T>(string name) where T : Control
        {
            // Single throws when the name matches no control or more than one, so a renamed
            // control fails the test at once.
            return Get(() => (T)Form.Controls.Find(name, true).Single());
        }

        public string[] Items(string name)
        {
            return Get(() =>
            {
                Control control = Form.Controls.Find(name, true).Single();
                // Only ListBox and ComboBox are handled; any other control makes the cast throw.
                IEnumerable items = control is ListBox list ? (IEnumerable)list.Items : ((ComboBox)control).Items;
                return items.Cast<object>().Select(o => o.ToString()).ToArray();
            });
        }

        public string Text(string name)
        {
            return Get(() => Find<Control>(name).Text);
        }

        /// <summary>Puts a line of field input (tag, phone, remove) to the stand-in.</summary>
        public void Field(string line)
        {
            // Flush makes the line reach the script at once instead of staying in the buffer.
            standIn.StandardInput.WriteLine(line);
            standIn.StandardInput.Flush();
        }

        public string[] Output
        {
            get { lock (output) return output.ToArray(); }
        }

        public void WaitForLog(string line)
        {
            WaitFor(() => Items("lbLogBox").Contains(line), "log line \"" + line + "\"");
        }

        public void WaitForOutput(string line)
        {
            WaitFor(() => Output.Contains(line), "stand-in line \"" + line + "\"");
        }

        /// <summary>Waits for the condition; on time-out fails with the log and the stand-in's output.</summary>
        public void WaitFor(Func<bool> condition, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The condition is polled every 50 ms on the test thread, so it must marshal its
                // own control access, as Items does; past 20 s this assert fails.
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out waiting for " + what
                    + "\nlog:\n" + string.Join("\n", Items("lbLogBox")) + "\nstand-in:\n" + string.Join("\n", Output));
                Thread.Sleep(50);
            }
        }

        public void Close()
        {
            if (uiThread.IsAlive)
            {
                // Close must run on the UI thread, and BeginInvoke does not block, so the test
                // thread can wait on Join while the message loop ends.
                Form.BeginInvoke(new Action(() => Form.Close()));
                Assert.True(uiThread.Join(20000), "the window did not close");
            }
        }

        public void Dispose()
        {
            Close();
            if (standIn != null)
            {
                // Kill is used only when the script is still running; WaitForExit makes sure it
                // has ended before the next session starts another.
                if (!standIn.HasExited) standIn.Kill();
                standIn.WaitForExit();
            }
        }
    }
}
