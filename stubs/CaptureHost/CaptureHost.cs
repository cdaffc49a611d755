// Stand-in for the screen-capture host that loads the plug-in. It does the host's part and no
// more: hands itself in as the host with the given image as the current capture, gives the
// plug-in its folders, runs one command and prints the notifications it is asked to show.
#region Using Directives
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OneNote2013;
using SNAGITLib;
#endregion

namespace CaptureHost
{
    /// <summary>
    /// The host, as the plug-in sees it
    /// </summary>
    public class Host : ISnagIt, ISnagItImageDocumentSave, ISnagitStatusReporterOutput, SnagItOutputPreferences, IComponentCategoryPreferences
    {
        #region Member Variables
        private readonly string _imagePath;
        private readonly string _packageDir;
        private readonly string _preferencesDir;
        private readonly COneNote2013Output _output;
        #endregion

        #region Properties
        /// <summary>
        /// The host has no window of its own
        /// </summary>
        public int TopLevelHWnd
        {
            get { return 0; }
        }

        /// <summary>
        /// The current capture: the image file given on the command line
        /// </summary>
        public object SelectedDocument
        {
            get { return this; }
        }

        /// <summary>
        /// The plug-in's own folder
        /// </summary>
        public string PackageDir
        {
            get { return _packageDir; }
        }

        /// <summary>
        /// The folder the plug-in keeps its preferences in
        /// </summary>
        public string PreferencesDir
        {
            get { return _preferencesDir; }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Loads the plug-in
        /// </summary>
        /// <param name="imagePath">image file that stands for the current capture</param>
        /// <param name="preferencesDir">folder for the plug-in's preferences</param>
        public Host(string imagePath, string preferencesDir)
        {
            _imagePath = imagePath;
            _packageDir = Path.GetDirectoryName(new Uri(typeof(COneNote2013Output).Assembly.CodeBase).LocalPath);
            _preferencesDir = preferencesDir;

            _output = new COneNote2013Output();
            _output.InitializeComponent(this, null, default(componentInitializeType));
            _output.SetComponentCategoryPreferences(this);
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: CaptureHost <image file> <menu|0|1|2|3|4|output|options|click>");
                return 2;
            }
            var preferencesDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OneNote2013");
            new Host(args[0], preferencesDir).Run(args[1]);
            return 0;
        }

        /// <summary>
        /// Runs one command: menu, a menu item's id, output, options or click
        /// </summary>
        public void Run(string command)
        {
            switch (command)
            {
                case "menu":
                    Console.WriteLine(_output.GetOutputMenuData());
                    break;
                case "output":
                    _output.Output();
                    break;
                case "options":
                    _output.ShowPackageOptionsUI();
                    break;
                case "click":
                    _output.ToasterClicked();
                    break;
                default:
                    _output.SelectOutputMenuItem(command);
                    break;
            }
        }

        /// <summary>
        /// Writes the capture to a file
        /// </summary>
        public void SaveToFile(string fileName, snagImageFileType type, object options)
        {
            using (var image = Image.FromFile(_imagePath))
            {
                image.Save(fileName, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Prints the notification on one line
        /// </summary>
        public void ShowToaster(ref string header, ref string text, ref string iconPath, bool clickable, ref string extra)
        {
            Console.WriteLine(header + ": " + text);
        }
        #endregion
    }
}
