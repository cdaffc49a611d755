/*
 * Modal prompt for a new page title: OK copies the text box into PageName and closes with
 * DialogResult.OK.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace OneNote2013.FormObjects
{
  public partial class PageTitle : Form
  {
    /// <summary>
    /// Stays null until OK is clicked, so callers check DialogResult before using PageName.
    /// </summary>
    private string _pageName;

    public string PageName
    {
      get { return _pageName; }
    }

    public PageTitle()
    {
      InitializeComponent();
    }


    private void btn_Ok_Click(object sender, EventArgs e)
    {
      _pageName = tb_name.Text;
      DialogResult = DialogResult.OK;
      Close();
    }

    private void PageTitle_Load(object sender, EventArgs e)
    {
    }
  }
}
