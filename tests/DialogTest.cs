/*
 * Gives each test a MainDialog opened on a fresh temp folder holding model.txt and objects.inp.
 * The constructor builds the folder, points TS_MODEL_PATH at it, installs a Windows Forms
 * synchronization context and starts a timer that records and closes message boxes, and only then
 * creates and shows the dialog. Reflection helpers reach the dialog's private fields, methods and
 * protected OnClick. Dispose stops the timer, unregisters the dialog's events, disposes the dialog
 * and deletes the folder. Parallel runs are turned off because the environment variable, the
 * culture and the open forms are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CS_Classification_Interoperability;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CS_Classification_Interoperability.Tests
{
    /// <summary>
    /// MainDialog opened on a stand-in model in a temp folder, as the program opens it, with ways
    /// to reach its controls and private members.
    /// </summary>
    public sealed class DialogTest : IDisposable
    {
        /// <summary>
        /// One object per line, tab-separated: id, type, and a third field that SelectionTests
        /// reads as the selected flag ("1"), so objects 1, 2 and 4 start selected.
        /// </summary>
        public const string DefaultModel =
            "1\tPart\t1\n" +
            "2\tAssembly\t1\n" +
            "3\tPart\t0\n" +
            "4\tBolt\t1\n";

        /// <summary>
        /// One attribute for each type ParserInp knows, so CODE_S gives STRING, CODE_I INTEGER,
        /// CODE_F and CODE_L FLOAT, CODE_O OPTION and CODE_D DATE.
        /// </summary>
        public const string ObjectsInp =
            "attribute(\"CODE_S\", \"j\", string, \"%s\", no, none, \"0.0\", \"0.0\")\n" +
            "attribute(\"CODE_I\", \"j\", integer, \"%d\", no, none, \"0.0\", \"0.0\")\n" +
            "attribute(\"CODE_F\", \"j\", float, \"%f\", no, none, \"0.0\", \"0.0\")\n" +
            "attribute(\"CODE_L\", \"j\", distance, \"%f\", no, none, \"0.0\", \"0.0\")\n" +
            "attribute(\"CODE_O\", \"j\", option, \"%d\", no, none, \"0.0\", \"0.0\")\n" +
            "attribute(\"CODE_D\", \"j\", date, \"%s\", no, none, \"0.0\", \"0.0\")\n";

        /// <summary>Depths A0 B1 C2 D1 E0, with a header line first.</summary>
        public const string Csv =
            "Code;;;;;;;;;Description;Unit\n" +
            "A;;;;;;;;;Alpha;\n" +
            ";B;;;;;;;;Beta;m2\n" +
            ";;C;;;;;;;Gamma;m\n" +
            ";D;;;;;;;;Delta;\n" +
            "E;;;;;;;;;Epsilon;pcs\n";

        /// <summary>
        /// Deleted, with everything under it, by Dispose.
        /// </summary>
        private readonly string _root;
        /// <summary>
        /// Filled by the timer's ticks, emptied by each MessagesShownBy.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks only on this thread while messages are pumped; a modal
        /// message box runs its own message loop, so the timer still fires while one is open and
        /// can close it.
        /// </summary>
        private readonly System.Windows.Forms.Timer _messageBoxCloser = new System.Windows.Forms.Timer { Interval = 100 };
        public readonly string ModelPath;
        public readonly MainDialog Dialog;

        public DialogTest(string model = DefaultModel)
        {
            // The "N" format gives 32 hex digits without dashes, so every test gets its own
            // folder.
            _root = Path.Combine(Path.GetTempPath(), "cs_class_" + Guid.NewGuid().ToString("N"));
            ModelPath = Path.Combine(_root, "model");
            Directory.CreateDirectory(ModelPath);
            File.WriteAllText(ModelFile, model);
            File.WriteAllText(Path.Combine(ModelPath, "objects.inp"), ObjectsInp);
            // The variable is process-wide; this is one reason test parallelization is disabled
            // above.
            Environment.SetEnvironmentVariable("TS_MODEL_PATH", ModelPath);
            // Installed before the dialog exists, so work the dialog starts in the background,
            // such as a BackgroundWorker, posts its completion to this thread, where DoEvents and
            // WaitUntil run it.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _messageBoxCloser.Tick += CloseOpenMessageBoxes;
            // Started before the dialog is created, so a message box shown while it loads is
            // closed too.
            _messageBoxCloser.Start();
            Dialog = new MainDialog();
            Dialog.Show();
            // Runs the messages queued while the form was being shown, before the test starts
            // acting on it.
            Application.DoEvents();
        }

        public string ModelFile
        {
            get { return Path.Combine(ModelPath, "model.txt"); }
        }

        public T Get<T>(string field)
        {
            // Only private instance fields are found; a wrong name makes GetField return null and
            // the call end in a NullReferenceException.
            return (T)typeof(MainDialog).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Dialog);
        }

        public object Call(string method, params object[] args)
        {
            // An exception thrown by the called method arrives wrapped in a
            // TargetInvocationException.
            return typeof(MainDialog).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Dialog, args);
        }

        public TreeViewWithScrollEvent Codes
        {
            get { return Get<TreeViewWithScrollEvent>("elementTree"); }
        }

        public TreeViewWithScrollEvent Descriptions
        {
            get { return Get<TreeViewWithScrollEvent>("_from_eClassTreeView"); }
        }

        /// <summary>
        /// Writes a classification file where the program looks for a typed name.
        /// </summary>
        public string WriteClassFile(string name, string text)
        {
            // The path is joined by plain concatenation of ModelPath, resource string 19752 and
            // the name; returning the name lets a call sit inside ReadClassFile.
            File.WriteAllText(ModelPath + StringResolver.GetString(19752) + name, text);
            return name;
        }

        public void CopyClassFile(string dataFile)
        {
            // The source is the data folder next to the test assembly; the copy keeps the same
            // file name.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DialogTest).Assembly.Location), "data", dataFile), ModelPath + StringResolver.GetString(19752) + dataFile);
        }

        /// <summary>
        /// Types the name in the file box and reads it with the "Save template" button; a ";"
        /// is typed in the separator box first.
        /// </summary>
        public void ReadClassFile(string name)
        {
            Get<ComboBox>("separatorComboBox").Text = ";";
            Get<TextBox>("fileNameFixTb").Text = name;
            Click("exportButton");
        }

        public void Click(string control)
        {
            // Raising the protected OnClick fires Click on any Control; unlike Button.PerformClick
            // it does not need the control to be visible and enabled.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Control>(control), new object[] { EventArgs.Empty });
        }

        public static void WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Checked on every turn, so a condition that never comes true fails the test after
                // 20 seconds instead of hanging it.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                // The awaited change happens on this thread, so messages must be pumped between
                // checks.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs action and returns the texts of the message boxes it opened; every message box is
        /// closed by the timer that the test starts with.
        /// </summary>
        public List<string> MessagesShownBy(Action action)
        {
            _messages.Clear();
            action();
            // A copy, so ticks after the action cannot change what the caller holds.
            return new List<string>(_messages);
        }

        private void CloseOpenMessageBoxes(object sender, EventArgs e)
        {
            // ToList takes a copy first, because closing a form changes Application.OpenForms
            // while it is being walked.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // A message box is recognised by its type name and its text read from the private
                // msgbox_text field.
                if (form.GetType().Name == "MessageBoxForm")
                {
                    _messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.Close();
                }
            }
        }

        public void Dispose()
        {
            // The timer goes first so that no tick runs against a disposed dialog.
            _messageBoxCloser.Dispose();
            // Unregistered explicitly, so a later test's model changes are not delivered to this
            // dialog.
            Dialog.TSEvents.UnRegister();
            Dialog.Dispose();
            // Removed last, after the dialog is gone.
            Directory.Delete(_root, true);
        }
    }
}
