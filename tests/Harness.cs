using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CaptureHost;
using OneNote2013.FormObjects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OneNote2013.Tests
{
    /// <summary>
    /// A copy of the sample store and a preferences folder for one test, with the host stand-in
    /// over them, and a script that answers the windows a command opens
    /// </summary>
    public class Harness
    {
        #region Member Variables
        public const string OneNoteNamespace = COneNote2013Output.OneNoteNamespace;
        public static readonly string ImagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "capture.png");
        public readonly string StorePath;
        public readonly string PreferencesDir;

        /// <summary>
        /// Titles of the windows the script acted on, in order
        /// </summary>
        public readonly List<string> Windows = new List<string>();
        #endregion

        #region Interface
        public Harness()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            StorePath = Path.Combine(dir, "store.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleStore.xml"), StorePath);
            PreferencesDir = Path.Combine(dir, "prefs");
            Environment.SetEnvironmentVariable("ONENOTE_XML", StorePath);

            OneNoteSettings.PreferenceDirectory = PreferencesDir;
            OneNoteSettings.SelectInsertAtCursor();
            OneNoteSettings.AlwaysInSection = false;
            OneNoteSettings.SectionName = "";
            OneNoteSettings.SectionId = "";
        }

        /// <summary>
        /// Runs a command of the host stand-in; see Drive
        /// </summary>
        public string Run(string command, params Action<Form>[] steps)
        {
            var host = new Host(ImagePath, PreferencesDir);
            return Drive(delegate { host.Run(command); }, steps);
        }

        /// <summary>
        /// Runs action while each step, one a tick, acts on the newest open window; windows still
        /// open after the last step are closed. Returns what was printed.
        /// </summary>
        public string Drive(Action action, params Action<Form>[] steps)
        {
            var queue = new Queue<Action<Form>>(steps);
            Exception error = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                if (Application.OpenForms.Count == 0)
                {
                    return;
                }
                var form = Application.OpenForms[Application.OpenForms.Count - 1];
                Windows.Add(form.Text);
                Action<Form> step = queue.Count > 0 && error == null ? queue.Dequeue() : f => f.Close();
                // Run outside the tick, so that a window the step opens gets the next ticks
                form.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        step(form);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                });
            };

            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
                Console.SetOut(console);
            }
            if (error != null)
            {
                throw new InvalidOperationException("A step failed", error);
            }
            return printed.ToString();
        }

        public XmlDocument Store()
        {
            var doc = new XmlDocument();
            doc.Load(StorePath);
            return doc;
        }

        /// <summary>
        /// Changes the store file
        /// </summary>
        public void Edit(Action<XmlDocument> change)
        {
            var doc = Store();
            change(doc);
            doc.Save(StorePath);
        }

        /// <summary>
        /// The first element of that kind and name in the store, or null
        /// </summary>
        public static XmlElement Find(XmlDocument doc, string kind, string name)
        {
            foreach (XmlElement element in doc.GetElementsByTagName(kind, OneNoteNamespace))
            {
                if (element.GetAttribute("name") == name)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// How many images the element holds
        /// </summary>
        public static int Images(XmlElement element)
        {
            return element.GetElementsByTagName("Image", OneNoteNamespace).Count;
        }

        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Selects the picker's node at the path of node texts
        /// </summary>
        public static void Select(Form form, params string[] path)
        {
            var tree = Get<TreeView>(form, "treeView1");
            var nodes = tree.Nodes;
            TreeNode node = null;
            foreach (var text in path)
            {
                foreach (TreeNode candidate in nodes)
                {
                    if (candidate.Text == text)
                    {
                        node = candidate;
                    }
                }
                nodes = node.Nodes;
            }
            tree.SelectedNode = node;
        }

        /// <summary>
        /// Types a title into the page-title dialog and confirms it
        /// </summary>
        public static void Title(Form form, string title)
        {
            Get<TextBox>(form, "tb_name").Text = title;
            Click(form, "btn_Ok");
        }
        #endregion
    }
}
