using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calranex.COBRAS.Backup.Editor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace COBRASBackupEditor.Tests
{
    /// <summary>
    /// Reaches the pages' own controls and handlers the way a click would, and makes fresh samples.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>Runs a page's handler, e.g. Click(page, "btnNext_Click").</summary>
        public static object Click(object target, string handler, EventArgs args = null)
        {
            MethodInfo m = target.GetType().GetMethod(handler, All);
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { target, args ?? EventArgs.Empty });
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        public static string RepoRoot()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            return root;
        }

        /// <summary>Runs a command to its end and gives its output.</summary>
        public static string Run(string command, string arguments)
        {
            var p = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return output;
        }

        /// <summary>Builds the sample backups and CSV files into a new folder.</summary>
        public static string MakeSamples()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cobras-" + Guid.NewGuid().ToString("N"));
            Run("bash", Path.Combine(RepoRoot(), "stubs/sample/make-samples.sh") + " " + dir);
            return dir + "/";
        }

        public static string LogText()
        {
            Calranex.Utility.Logger.FlushLogging();
            using (var reader = new StreamReader(new FileStream(Calranex.Utility.Logger.CurrentLogFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        public static List<string> Column(DataGridView grid, string column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToList();
        }
    }

    /// <summary>
    /// Each test gets fresh samples, and an answerer for the error dialogs that the log shows
    /// once the test's thread runs the forms' synchronization context.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        private readonly Dialogs _errorDialogs = new Dialogs();
        protected readonly string _dir = Ui.MakeSamples();

        public void Dispose()
        {
            _errorDialogs.Dispose();
        }

        /// <summary>Loads a CSV on a remap page, ticks every row and opens the conflict page on them.</summary>
        protected T ConflictPage<T>(Form page2, string browse, string csv) where T : Form, new()
        {
            page2.Show();
            using (new Dialogs { FilePath = _dir + csv })
            {
                Ui.Click(page2, browse);
            }
            Ui.Get<CheckBox>(page2, "checkSelectAll").Checked = true;
            var page3 = new T();
            page3.Show();
            return page3;
        }

        /// <summary>The one row of a conflict page's grid that fits.</summary>
        protected static DataGridViewRow Row(Form page3, Func<DataGridViewRow, bool> fits)
        {
            return Ui.Get<CustomDataGridView>(page3, "dataGridView").Rows.Cast<DataGridViewRow>().Single(fits);
        }

        /// <summary>Selects a row of a conflict page, types a new value and saves; gives the message shown, if any.</summary>
        protected static string Save(Form page3, DataGridViewRow row, string textBox, string value)
        {
            Ui.Get<CustomDataGridView>(page3, "dataGridView").CurrentCell = row.Cells["DisplayName"];
            Ui.Get<TextBox>(page3, textBox).Text = value;
            using (var dialogs = new Dialogs())
            {
                Ui.Click(page3, "buttonSave_Click");
                return dialogs.Shown.SingleOrDefault();
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while it lives: each message box takes the next queued
    /// answer (then the default), the file dialog gets FilePath, the password dialog gets Password.
    /// Each message box is recorded as "caption: text".
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        /// <summary>Only the newest answerer alive answers.</summary>
        private static readonly List<Dialogs> Alive = new List<Dialogs>();
        private readonly Timer _timer = new Timer { Interval = 50 };
        private readonly Queue<DialogResult> _answers;
        private readonly DialogResult _default;
        public readonly List<string> Shown = new List<string>();
        public string Password;
        public string FilePath;

        public Dialogs(DialogResult pDefault = DialogResult.OK, params DialogResult[] pAnswers)
        {
            _default = pDefault;
            _answers = new Queue<DialogResult>(pAnswers);
            _timer.Tick += Answer;
            _timer.Start();
            Alive.Add(this);
        }

        private void Answer(object sender, EventArgs e)
        {
            if (Alive[Alive.Count - 1] != this) return;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || form is Calranex.Utility.FrmSplashScreen) continue;
                if (FilePath != null && form.GetType().Name == "DialogForm")
                {
                    // Mono's file dialog: the path goes into its file name box, then Open.
                    List<Control> controls = Flatten(form).ToList();
                    controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FilePath;
                    controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                    continue;
                }
                if (form is FormGatherSecureMessagePassword)
                {
                    Ui.Get<TextBox>(form, "textPassword").Text = Password;
                    form.DialogResult = Password == null ? DialogResult.Cancel : DialogResult.OK;
                    continue;
                }
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Shown.Add(form.Text + ": " + (text == null ? "" : text.GetValue(form)));
                form.DialogResult = _answers.Count > 0 ? _answers.Dequeue() : _default;
            }
        }

        private static IEnumerable<Control> Flatten(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Flatten(c)) yield return child;
            }
        }

        public void Dispose()
        {
            Alive.Remove(this);
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
