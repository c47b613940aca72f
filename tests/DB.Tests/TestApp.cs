using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DB.Tests
{
    /// <summary>
    /// Starts the program's main form as Main does, in a data folder under the test HOME
    /// (test.runsettings), and answers the modal dialogs a job opens.
    /// </summary>
    public static class TestApp
    {
        public static string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        static Form host;

        /// <summary>
        /// Runs a test's body on one thread that owns every form and pumps their messages, as the
        /// program's own thread does.
        /// </summary>
        public static void Run(Action body)
        {
            if (host == null)
            {
                var ready = new System.Threading.ManualResetEvent(false);
                var ui = new System.Threading.Thread(() =>
                {
                    host = new Form();
                    IntPtr h = host.Handle;
                    ready.Set();
                    Application.Run(new ApplicationContext());
                });
                ui.SetApartmentState(System.Threading.ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                ready.WaitOne();
            }
            Exception error = null;
            host.Invoke((Action)(() => { try { body(); } catch (Exception e) { error = e; } }));
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static string BinDir = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);

        /// <summary>
        /// A main form on the named template (one of src/Templates); records.ttt is the embedded
        /// one, used when no template sits beside the program.
        /// </summary>
        public static MainForm Start(string template = "records.ttt", bool freshData = true)
        {
            // The earlier main form goes without its exit job (save prompt, order form).
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList())
            {
                if (f is MainForm)
                {
                    f.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), f, "MainForm_FormClosing");
                    f.FormClosed -= (FormClosedEventHandler)Delegate.CreateDelegate(typeof(FormClosedEventHandler), f, "MainForm_FormClosed");
                }
                f.Dispose();
            }
            foreach (string t in Directory.GetFiles(BinDir, "*.ttt"))
                File.Delete(t);
            if (template != "records.ttt")
                File.Copy(Path.Combine(TemplateDir(), template), Path.Combine(BinDir, template));
            if (freshData && Directory.Exists(Home))
                foreach (string d in Directory.GetDirectories(Home).Where(d => !Path.GetFileName(d).StartsWith(".") && Path.GetFileName(d) != "Desktop"))
                    Directory.Delete(d, true);
            Directory.CreateDirectory(Path.Combine(Home, "Desktop"));
            MainForm.myDatabase.Clear();
            MainForm.filename = "";
            MainForm.fullpassword = MainForm.readonlypassword = "";
            MainForm.isRegistered = false;
            MainForm.starthelpurl = null;
            // A new start of the program begins with an empty template, not the last test's one.
            MainForm.template = new TemplateDefintion();
            // Each main form subscribes to DataChanged on Load; the earlier forms' subscriptions go.
            typeof(DataEvents).GetField("DataChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            MainForm mf = new MainForm();
            mf.Show();
            Application.DoEvents();
            return mf;
        }

        public static string TemplateDir()
        {
            string d = BinDir;
            while (!Directory.Exists(Path.Combine(d, "src", "Templates")))
                d = Path.GetDirectoryName(d);
            return Path.Combine(d, "src", "Templates");
        }

        public static T Get<T>(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo fi = t.GetField(name, all);
            return (T)(fi != null ? fi.GetValue(o is Type ? null : o) : t.GetProperty(name, all).GetValue(o is Type ? null : o));
        }

        /// <summary>Runs a private handler of a form, as its control would.</summary>
        public static void Click(object form, string handler, object sender = null)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(form, new object[] { sender ?? form, EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Runs a job that opens modal dialogs; each dialog, when it shows, is handed to answer
        /// (a message box's buttons are found by their text, e.g. answer = f => Press(f, "Yes")).
        /// </summary>
        public static void Answering(Action<Form> answer, Action job)
        {
            Timer timer = new Timer { Interval = 50 };
            var seen = new System.Collections.Generic.HashSet<Form>();
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.Visible && seen.Add(f))
                        answer(f);
            };
            timer.Start();
            try { job(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Runs a job with a logging xdg-open first in PATH and returns the addresses it was handed
        /// (waiting for count of them).
        /// </summary>
        public static string[] Opened(int count, Action job)
        {
            string bin = Path.Combine(Home, ".xdg-bin"), log = Path.Combine(bin, "log");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" >> " + log + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            File.Delete(log);
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try { job(); }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            for (int i = 0; i < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++)
                System.Threading.Thread.Sleep(100);
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        /// <summary>The number of the printers' latest job in CUPS; a job that prints raises it.</summary>
        static int LastJob()
        {
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("lpstat", "-W all -o") { RedirectStandardOutput = true, UseShellExecute = false });
            string jobs = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return jobs.Split('\n').Where(l => l.Contains("-")).Select(l => int.Parse(l.Split(' ')[0].Split('-').Last())).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// Runs a job and tells whether it sent pages to the printer. Where no printer is installed
        /// the job is not run and the answer is yes.
        /// </summary>
        public static bool Printed(Action job)
        {
            if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
                return true;
            int last = LastJob();
            job();
            return LastJob() > last;
        }

        public static void Press(Control parent, string text)
        {
            Control b = All(parent).First(c => c is Button && c.Text.Replace("&", "") == text);
            ((Button)b).PerformClick();
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }
    }
}
