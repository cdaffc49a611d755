// Stand-in for CommonUtilAssembly, the capture host's utility library: a window-handle wrapper
// and a small notification that calls back when it is clicked.
#region Using Directives
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
#endregion

namespace CommonUtilAssembly
{
    /// <summary>
    /// Presents a native window handle as an owner window
    /// </summary>
    public class Win32HWndWrapper : IWin32Window
    {
        #region Member Variables
        private readonly IntPtr _handle;
        #endregion

        #region Properties
        /// <summary>
        /// The wrapped handle
        /// </summary>
        public IntPtr Handle
        {
            get { return _handle; }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="handle">native window handle</param>
        public Win32HWndWrapper(IntPtr handle)
        {
            _handle = handle;
        }
        #endregion
    }

    /// <summary>
    /// Shows a notification in the corner of the screen
    /// </summary>
    public static class ToasterWrapper
    {
        #region Interface
        /// <summary>
        /// Shows the notification for a few seconds; a click on it closes it and calls callback
        /// </summary>
        public static void DisplayToaster(string header, string text, string iconPath, CommonErrorFunctions.MyCallback callback)
        {
            var toaster = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(300, 60)
            };
            var area = Screen.PrimaryScreen.WorkingArea;
            toaster.Location = new Point(area.Right - toaster.Width, area.Bottom - toaster.Height);

            var label = new Label { Dock = DockStyle.Fill, Text = header + Environment.NewLine + text };
            toaster.Controls.Add(label);
            if (File.Exists(iconPath))
            {
                toaster.Controls.Add(new PictureBox { Dock = DockStyle.Left, Width = 40, Image = Image.FromFile(iconPath) });
            }

            var timer = new Timer { Interval = 5000 };
            timer.Tick += delegate { timer.Dispose(); toaster.Close(); };
            label.Click += delegate { timer.Dispose(); toaster.Close(); callback(); };
            timer.Start();
            toaster.Show();
        }
        #endregion
    }
}

namespace CommonUtilAssembly.CommonErrorFunctions
{
    /// <summary>
    /// Called when a notification is clicked
    /// </summary>
    public delegate void MyCallback();
}
