using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evaluation_Tool.Tests
{
    /// <summary>
    /// One long-lived thread with a message loop runs every form of the tests, as the program's
    /// own UI thread would. Tests hand work to it and wait, or post work that opens a modal
    /// dialog and answer the dialog from the test thread.
    /// </summary>
    static class Ui
    {
        private static readonly Control marshal;

        /// <summary>Exceptions that reached the UI thread's message loop unhandled.</summary>
        public static readonly System.Collections.Generic.List<Exception> Errors = new System.Collections.Generic.List<Exception>();

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Control created = null;
            Thread thread = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += (sender, e) => { lock (Errors) Errors.Add(e.Exception); };
                created = new Control();
                IntPtr handle = created.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            marshal = created;
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)marshal.Invoke(func);
        }

        public static void Run(Action action)
        {
            marshal.Invoke(action);
        }

        /// <summary>Starts the action on the UI thread without waiting for it to end.</summary>
        public static IAsyncResult Post(Action action)
        {
            return marshal.BeginInvoke(action);
        }

        public static void Wait(IAsyncResult posted, int seconds = 30)
        {
            Assert.True(posted.AsyncWaitHandle.WaitOne(seconds * 1000), "the UI action did not end");
            marshal.EndInvoke(posted);
        }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        public static void Until(Func<bool> condition, int seconds = 30, string what = "condition")
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Run(condition))
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for an open form of the given type name (a MessageBox is one too), returns the
        /// text it shows and clicks the button with that text.
        /// </summary>
        public static string Answer(string formType, string button, int seconds = 30)
        {
            Form form = null;
            Until(() => (form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == formType && f.Visible)) != null, seconds, formType);
            return Run(() =>
            {
                string text = string.Join("\n", All(form).Where(c => !(c is Button)).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)));
                Button target = All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
                if (target == null)
                {
                    // Mono's MessageBox paints its text itself; it keeps it in a field.
                    FieldInfo msg = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    text = msg != null ? (string)msg.GetValue(form) : text;
                    target = All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == button);
                }
                else
                {
                    FieldInfo msg = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (msg != null) text = (string)msg.GetValue(form);
                }
                target.PerformClick();
                return text;
            });
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in All(child))
                    yield return inner;
            }
        }
    }

    /// <summary>Reads and writes the form's private members and calls its private handlers.</summary>
    static class Priv
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(target);
            }
            return (T)target.GetType().GetProperty(name, Any).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Raises a control's Click as a mouse click on it does.</summary>
        public static void RaiseClick(Control control)
        {
            Call(control, "OnClick", EventArgs.Empty);
        }

        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The board's stand-in on its pseudo-terminal, started with the start script the README
    /// names, for one product.
    /// </summary>
    public sealed class Board : IDisposable
    {
        public static readonly string Root = FindRoot();
        private readonly Process process;

        public Board(string product, string evb = "30", string uid = "UID0123")
        {
            process = Process.Start(new ProcessStartInfo("bash", $"stubs/evb-board/start.sh {product} {evb} {uid}")
            {
                WorkingDirectory = Root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // The script prints "ready" once the port is there and the stand-in listens.
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null && line.Trim() != "ready") { }
            Assert.Equal("ready", line?.Trim());
        }

        public void Dispose()
        {
            // The script cleans up (links, socat) when it gets SIGTERM.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(10000);
            for (int i = 0; i < 100 && File.Exists("/dev/ttyACM0"); i++) Thread.Sleep(50);
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }
}

namespace Evaluation_Tool.Tests
{
    /// <summary>
    /// The program as a user starts it: the board's stand-in for one product, a new main window
    /// that finds the board by itself, and Power pressed with the product picked in the dialog.
    /// Disposing disconnects, hides the window (its port-check timer lives on with the test
    /// process) and stops the stand-in.
    /// </summary>
    public sealed class Session : System.IDisposable
    {
        public readonly Board Board;
        public readonly Main Main;

        public Session(string product, string evb = "30", bool connect = true)
        {
            Board = new Board(product, evb);
            Main = Ui.Run(() => { Main m = new Main(); m.Show(); return m; });
            if (connect)
            {
                Ui.Until(() => Label("lbl_Power").Contains("Ready to connect !"), 20, "the board to be detected");
                Connect(product);
            }
        }

        public T Get<T>(string name)
        {
            return Priv.Get<T>(Main, name);
        }

        /// <summary>The Y values a chart series holds.</summary>
        public double[] Values(string chart, string series)
        {
            double[] xs, ys;
            Get<System.Windows.Forms.DataVisualization.Charting.Chart>(chart).Series[series].Points.Snapshot(out xs, out ys);
            return ys;
        }

        /// <summary>The placeholder images are blank, each of its own size.</summary>
        public bool Shows(string pictureBox, System.Drawing.Image image)
        {
            return Get<System.Windows.Forms.PictureBox>(pictureBox).Image.Size == image.Size;
        }

        /// <summary>Clicks the button and waits until the acquisition it starts has ended.</summary>
        public void Acquire(string button, int seconds = 60)
        {
            Click(button);
            Ui.Until(() => Get<System.ComponentModel.BackgroundWorker>("BackgroundWorker_GyproAcquisition").IsBusy, 10, "the acquisition to start");
            Ui.Until(() => !Get<System.ComponentModel.BackgroundWorker>("BackgroundWorker_GyproAcquisition").IsBusy, seconds, "the acquisition to end");
            Ui.Run(() => { });
        }

        public string Label(string name)
        {
            return Priv.Get<System.Windows.Forms.Control>(Main, name).Text;
        }

        /// <summary>Presses Power and picks the product in the dialog it opens.</summary>
        public void Connect(string pick)
        {
            System.IAsyncResult posted = Ui.Post(() => Priv.Get<System.Windows.Forms.Button>(Main, "Button_Power").PerformClick());
            Ui.Until(() => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Any(f => f is Evaluation_Tool.Sources_Files.MainForm.frmSelectProduct && f.Visible), 20, "the product dialog");
            Ui.Run(() =>
            {
                var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().OfType<Evaluation_Tool.Sources_Files.MainForm.frmSelectProduct>().Last(f => f.Visible);
                Priv.Get<System.Windows.Forms.ComboBox>(dialog, "cmbProducts").SelectedItem = pick;
                Priv.Get<System.Windows.Forms.Button>(dialog, "cmdValider").PerformClick();
            });
            Ui.Wait(posted);
            Assert.True(Priv.Get<bool>(Main, "Power"), "connected");
        }

        /// <summary>
        /// Clicks a button that opens message boxes, answers them in turn and returns the text
        /// of the last one.
        /// </summary>
        public string ClickAnswering(string button, params string[] answers)
        {
            System.IAsyncResult posted = Ui.Post(() => Click(button));
            string text = null;
            foreach (string answer in answers) text = Ui.Answer("MessageBoxForm", answer);
            Ui.Wait(posted);
            return text;
        }

        /// <summary>Clicks a button of the form as a user does, through its Click event.</summary>
        public void Click(string button)
        {
            Ui.Run(() => Priv.Get<System.Windows.Forms.Button>(Main, button).PerformClick());
        }

        public void Dispose()
        {
            Ui.Run(() =>
            {
                if (Priv.Get<bool>(Main, "Power")) Priv.Get<System.Windows.Forms.Button>(Main, "Button_Power").PerformClick();
                Main.Hide();
            });
            Board.Dispose();
        }
    }
}

namespace Evaluation_Tool.Tests
{
    /// <summary>One connected session for a whole test class, one class per product.</summary>
    public abstract class Connected : System.IDisposable
    {
        public readonly Session S;

        protected Connected(string product, string evb = "30")
        {
            S = new Session(product, evb);
        }

        public void Dispose()
        {
            S.Dispose();
        }
    }

    public sealed class Sina : Connected { public Sina() : base("GYPRO3300") { } }

    public sealed class Sara : Connected { public Sara() : base("GYPRO2300") { } }
}
