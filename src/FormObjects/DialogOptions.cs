/*
 * Shows a modal options dialog that loads the stored insertion settings into radio buttons, a
 * check box and a read-only section box, and saves them back on OK. Load reads the settings
 * through OneNoteSettings. OK copies the chosen mode and section into that same static class and
 * writes the file. The section picker fills both the visible name and the hidden _sectionId. The
 * section controls are enabled only while the new-page option is selected.
 */
#region

using System;
using System.Windows.Forms;
using CommonUtilAssembly;
using OneNote2013.OneNoteAPI;

#endregion

namespace OneNote2013.FormObjects
{
  public partial class DialogOptions : Form
  {
    private readonly string _packagePath;
    private readonly IntPtr _hwndSnagIt;
    /// <summary>
    /// Id of the chosen section, kept beside the name shown in txt_AlwaysIn. The picker sets both
    /// together and OK saves both together.
    /// </summary>
    private string _sectionId;

    public DialogOptions(string packageDirectory, IntPtr snagHwnd)
    {
      _packagePath = packageDirectory;
      _hwndSnagIt = snagHwnd;

      InitializeComponent();
    }

    [System.Runtime.InteropServices.DllImport("hhctrl.ocx", SetLastError = true)]
    private static extern IntPtr HtmlHelp(IntPtr hWndCaller, string helpFile, uint command, int data);

    /// <summary>
    /// Passes the handle given to the constructor as the owner window, so the dialog is modal to
    /// it; the result is OK only when btn_Ok_Click gets as far as saving.
    /// </summary>
    public DialogResult ShowOptionsDialog()
    {
      return ShowDialog(new Win32HWndWrapper(_hwndSnagIt));
    }

    private void DialogOptions_Load(object sender, EventArgs e)
    {
      /*Disable the check box if we are inserting in the cursor
      * since we can't put the current cursor location into stay in 
       * section state.
       */

      cb_AlwaysIn.Enabled = false;
      // Both section controls start disabled; only the new-page branch below turns them on.
      btn_pickSection.Enabled = false;

      // When no valid file can be read, this writes one from the current values before the flags
      // are used below.
      OneNoteSettings.ReadXmlSettings();

      //set the options in the window
      if (OneNoteSettings.InsertAtCursor)
        rdb_InsertAtCursor.Checked = true;
      else if (OneNoteSettings.PromptForPage)
        rdb_Prompt.Checked = true;
      else if (OneNoteSettings.InsertInUnfiled)
        rdb_InsertInUnfiled.Checked = true;
      else if (OneNoteSettings.InsertInNewPage)
      {
        // Checking this radio button also fires rdb_NewPage_CheckedChanged, which enables the same
        // two controls.
        rdb_NewPage.Checked = true;
        cb_AlwaysIn.Enabled = true;
        btn_pickSection.Enabled = true;
      }

      cb_AlwaysIn.Checked = OneNoteSettings.AlwaysInSection;
      txt_AlwaysIn.Text = OneNoteSettings.SectionName;
      _sectionId = OneNoteSettings.SectionId;
    }

    // Saves changes
    private void btn_Ok_Click(object sender, EventArgs e)
    {
      //set config options
      //select the correct option
      if (rdb_InsertInUnfiled.Checked)
        OneNoteSettings.SelectInsertInUnfiled();
      else if (rdb_Prompt.Checked)
        OneNoteSettings.SelectPromptForPage();
      else if (rdb_InsertAtCursor.Checked)
        OneNoteSettings.SelectInsertAtCursor();
      else if (rdb_NewPage.Checked)
        OneNoteSettings.SelectInsertInNewPage();

      //set the section option
      if (cb_AlwaysIn.Checked)
      {
        OneNoteSettings.AlwaysInSection = true;
        // A picked section is needed when the check box is set. Returning here leaves the dialog
        // open, without writing the file or setting DialogResult.
        if (txt_AlwaysIn.Text == "")
        {
          MessageBox.Show("Please make sure a section is selected.", "OneNote 2013 Output Error");
          return;
        }
      }
      else
        OneNoteSettings.AlwaysInSection = false;


      //set the section
      OneNoteSettings.SectionName = txt_AlwaysIn.Text;
      // The id comes from the last pick or from the loaded settings, not from the text box.
      OneNoteSettings.SectionId = _sectionId;

      OneNoteSettings.WriteXmlSettings();

      DialogResult = DialogResult.OK;
      Close();
    }

    private void btn_pickSection_Click(object sender, EventArgs e)
    {
      // Any failure in building the API or the picker falls to the catch below, which reports
      // OneNote as unavailable.
      try
      {
        var api = new API();
        var sPick = new SelectorForm(api.Notebooks, "", _packagePath, false, true);
        if (sPick.ShowDialog() == DialogResult.OK)
        {
          txt_AlwaysIn.Text = sPick.SectionName;
          // Name and id are replaced only when the picker returns OK; cancelling keeps the
          // previous section.
          _sectionId = sPick.SectionId;
        }
        sPick.Dispose();
      }
      catch (Exception)
      {
        MessageBox.Show("Please verify that OneNote 2013 is installed and working properly.",
          "OneNote 2013 Not Found");
      }
    }

    private void btn_Cancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// The radio buttons in groupBox1 act as one group, so this fires both when the new-page option
    /// is picked and when another option replaces it, keeping the section controls in step.
    /// </summary>
    private void rdb_NewPage_CheckedChanged(object sender, EventArgs e)
    {
      if (rdb_NewPage.Checked)
      {
        btn_pickSection.Enabled = true;
        cb_AlwaysIn.Enabled = true;
      }
      else
      {
        btn_pickSection.Enabled = false;
        cb_AlwaysIn.Enabled = false;
      }
    }
  }
}
