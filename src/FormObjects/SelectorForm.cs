/*
 * Shows a modal picker over the notebook hierarchy held by a NoteBooks instance and acts on the
 * user's choice. On load it fills the tree with notebook, section group and section nodes, plus
 * page nodes in page mode. Each node is a TreeObject tagged with a type string, and section and
 * page nodes also hold their API object. OK in page mode adds the picture at the end of the chosen
 * page. In section mode it records the section, can save it as the default, and either returns at
 * once or asks for a title and adds the picture on a new page.
 */
#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OneNote2013.OneNoteAPI;
using System.Drawing.Imaging;
using System.IO;
#endregion Using Directives
namespace OneNote2013.FormObjects
{
    public class SelectorForm : Form
    {
        #region Member Variables
        /// <summary>
        /// Source of the tree; it is only read while the form loads.
        /// </summary>
        private readonly NoteBooks _notebooks;
        /// <summary>
        /// File path of the image passed to the insert calls when OK is pressed.
        /// </summary>
        private readonly string _picturePath;
        /// <summary>
        /// Folder holding the five .ico files loaded into the tree's image list.
        /// </summary>
        private readonly string _packagePath;
        /// <summary>
        /// True selects page mode, where pages are added under sections and OK requires a page
        /// node; false selects section mode.
        /// </summary>
        private readonly bool _selectPage;
        /// <summary>
        /// In section mode, true makes OK return the chosen section without inserting anything or
        /// touching saved settings, and it hides the checkbox.
        /// </summary>
        private readonly bool _returnSection;

        /// <summary>
        /// Results read by the caller after the dialog closes. They stay null until OK is pressed
        /// on a valid node. In section mode the section values are set before the title prompt, so
        /// they can be filled even if that prompt is cancelled.
        /// </summary>
        private string _sectionName;
        private string _sectionId;
        private string _pageName;
        #endregion

        #region Controls
        /// <summary>
        /// Owns the image list built in the load handler, so Dispose releases it with the form.
        /// </summary>
        private IContainer components;
        private TreeView treeView1;
        private Button btn_ok;
        private Button btn_Cancel;
        private CheckBox cb_AlwaysHere;
        #endregion

        #region Properties
        public string SectionName
        {
            get { return _sectionName; }
        }
        /// <summary>
        /// Id of the chosen section, read from the Section object stored on its node.
        /// </summary>
        public string SectionId
        {
            get { return _sectionId; }
        }
        /// <summary>
        /// Page chosen in page mode, or the title typed for the new page in section mode.
        /// </summary>
        public string PageName
        {
            get { return _pageName; }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Only stores the settings before building the controls; the tree itself is filled later,
        /// in the Load handler.
        /// </summary>
        public SelectorForm(NoteBooks notebooks, string pictureLocation, string packageDirectory, bool selectPage, bool returnSectionName)
        {
            _picturePath = pictureLocation;
            _packagePath = packageDirectory;
            _notebooks = notebooks;
            _selectPage = selectPage;
            _returnSection = returnSectionName;
            InitializeComponent();
        }

        private void SelectorForm_Load(object sender, EventArgs e)
        {
            // The checkbox is shown in section mode and then hidden again when the section is only
            // being returned. The second test runs last, so it wins when both apply. In page mode
            // the designer's visibility is kept.
            if (_selectPage == false)
            {
                cb_AlwaysHere.Visible = true;
            }
            if (_returnSection)
            {
                cb_AlwaysHere.Visible = false;
            }
          
            // Image indices follow the order of the Add calls: 0 open notebook, 1 notebook, 2
            // section group, 3 section, 4 page. The index arguments of the TreeObject constructors
            // depend on this order.
            components = new Container();
            var image = new ImageList(components);

            image.Images.Add(new Icon(Path.Combine(_packagePath, "OpenNoteBook.ico")));
            image.Images.Add(new Icon(Path.Combine(_packagePath, "NoteBook.ico")));
            image.Images.Add(new Icon(Path.Combine(_packagePath, "SectionGroup.ico")));
            image.Images.Add(new Icon(Path.Combine(_packagePath, "Section.ico")));
            image.Images.Add(new Icon(Path.Combine(_packagePath, "Page.ico")));
            treeView1.ImageList = image;

            // Notebook nodes use image 1, or image 0 when selected, and carry no item. Under each
            // notebook, its sections are added before its section groups.
            foreach (var note in _notebooks.Notebooks)
            {
                var noteNode = new TreeObject(note.NickName, "notebook", 1, 0);
                AddSectionNodes(noteNode, note.Sections.ToArray());
                AddSectionGroupNodes(noteNode, note.SectionGroups.ToArray());

                treeView1.Nodes.Add(noteNode);
            }

            //expand and collapse the first node with sub nodes
            foreach (TreeNode node in treeView1.Nodes)
            {
                // The return ends the handler after the first top-level node that has children, so
                // later notebooks are left untouched.
                if (node.GetNodeCount(false) > 0)
                {
                    node.Expand();
                    node.Collapse(); //nicer if they're not already showing children
                    return;
                }
            }
        }        
        #endregion

        #region Helper Functions
        /// <summary>
        /// Add the sections to the tree
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="sections"></param>
        void AddSectionNodes(TreeNode parentNode, Section[] sections)
        {
            // Each section becomes a node tagged "section" that stores its Section object, which
            // the OK handler casts back to read its Id and add a page. In page mode, its pages are
            // nested under it as "page" nodes holding their Page objects.
            foreach (var sect in sections)
            {
                var sectionNode = new TreeObject(sect.Name, "section", 3, 3, sect);

                if (_selectPage)
                {
                    foreach (var page in sect.Pages)
                    {
                        sectionNode.Nodes.Add(new TreeObject(page.Name, "page", 4, 4, page));
                    }
                }

                parentNode.Nodes.Add(sectionNode);
            }
        }
        
        /// <summary>
        /// Add sectiongroups recursively to the tree
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="sectionGroups"></param>
        void AddSectionGroupNodes(TreeNode parentNode, SectionGroup[] sectionGroups)
        {
            // Recurses through nested groups, adding a group's own sections before its subgroups.
            // Group nodes store no object, so choosing one in section mode counts as no section
            // chosen.
            foreach (var sectGroup in sectionGroups)
            {
                var sectionGroupNode = new TreeObject(sectGroup.Name, "sectiongroup", 2, 2);

                AddSectionNodes(sectionGroupNode, sectGroup.Sections.ToArray());
                AddSectionGroupNodes(sectionGroupNode, sectGroup.SectionGroups.ToArray());

                parentNode.Nodes.Add(sectionGroupNode);
            }
        }
        #endregion

        #region Input
        /// <summary>
        /// Each branch first checks the selected node's type tag, which keeps the later casts of
        /// Item to Page or Section in line with what was stored. A missing or wrong selection only
        /// shows a message and leaves the dialog open.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                if (_selectPage)
                {
                    //paste only (page as heading)
                    if (treeView1.SelectedNode != null && ((TreeObject)treeView1.SelectedNode).ObjectType == "page")
                    {
                        // The page name is recorded before the insert, so PageName is set even
                        // when the insert reports failure.
                        _pageName = ((Page)((TreeObject)treeView1.SelectedNode).Item).Name;
                        DialogResult = ((Page) ((TreeObject) treeView1.SelectedNode).Item).AddPictureAtEnd(_picturePath)
                                           ? DialogResult.OK
                                           : DialogResult.No;

                        // A false result from AddPictureAtEnd becomes DialogResult.No; the warning
                        // is shown and the dialog still closes.
                        if (DialogResult == DialogResult.No)
                        {
                            MessageBox.Show(Properties.Resources.SelectorForm_Please_select_a_new_page,
                                Properties.Resources.SelectorForm_Page_not_found);
                        }
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.SelectorForm_Please_select_a_page_,
                            Properties.Resources.SelectorForm_Page_Not_Selected);
                    }
                }
                else
                {
                    //Paste and can select section
                    if (treeView1.SelectedNode != null && ((TreeObject)treeView1.SelectedNode).ObjectType == "section")
                    {
                        _sectionName = ((TreeObject)treeView1.SelectedNode).NodeText;
                        _sectionId = ((Section)((TreeObject)treeView1.SelectedNode).Item).Id;
                        //if not returning to API (upload only, not screenshot tool)
                        if (_returnSection == false)
                        {
                            // Saved settings are read back in before the default section is set
                            // and written, so other stored values survive. This runs before the
                            // title prompt, so the default is kept even if the prompt is
                            // cancelled.
                            if (cb_AlwaysHere.Checked)
                            {
                                OneNoteSettings.ReadXmlSettings();
                                OneNoteSettings.AlwaysInSection = true;
                                OneNoteSettings.SectionName = ((TreeObject)treeView1.SelectedNode).NodeText;
                                OneNoteSettings.SectionId = ((Section)((TreeObject)treeView1.SelectedNode).Item).Id;
                                OneNoteSettings.WriteXmlSettings();
                            }

                            //add pages to section
                            var pageTitleForm = new PageTitle();
                            // If the title prompt is cancelled, nothing is inserted and the
                            // selector stays open for another choice.
                            if (pageTitleForm.ShowDialog() == DialogResult.OK)
                            {
                                _pageName = pageTitleForm.PageName;
                                pageTitleForm.Dispose();
                                // Adds the picture on a new page with the entered title. A false
                                // result becomes DialogResult.No with a warning, and either way
                                // the form then closes.
                                DialogResult =((Section)((TreeObject)treeView1.SelectedNode).Item).AddImageOnNewPage(_pageName, _picturePath)
                                        ? DialogResult.OK
                                        : DialogResult.No;

                                if (DialogResult == DialogResult.No)
                                {
                                    MessageBox.Show(Properties.Resources.SelectorForm_Please_select_a_new_section,
                                        Properties.Resources.SelectorForm_Section_not_found);
                                }
                                Close();
                            }
                            pageTitleForm.Dispose();
                        }
                        else
                        {
                            // Return-only mode: nothing is inserted here, and the caller reads
                            // SectionName and SectionId.
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.SelectorForm_Please_select_a_section_,
                            Properties.Resources.SelectorForm_Section_Not_Selected);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the insert or settings calls lands here. The last eight
                // characters of its message are lowercased and matched against the cases. For
                // example, a message ending in "0x8004200B" gives "8004200b". Unmatched endings
                // get the generic message.
                switch (ex.Message.Substring(ex.Message.Length - 8).ToLower())
                {
                    case "80042002":
                        MessageBox.Show(Properties.Resources.ErrorCreatingSectionBody,
                            Properties.Resources.ErrorCreatingSectionHeader);
                        break;
                    case "80042003":
                        MessageBox.Show(Properties.Resources.ErrorOpeningSectionBody,
                            Properties.Resources.ErrorOpeningSectionHeader);
                        break;
                    case "80042004":
                        MessageBox.Show(Properties.Resources.ErrorSectionDoesNotExistBody,
                            Properties.Resources.ErrorSectionDoesNotExistHeader);
                        break;
                    case "80042005":
                        MessageBox.Show(Properties.Resources.ErrorPageDoesNotExistBody,
                            Properties.Resources.ErrorPageDoesNotExistHeader);
                        break;
                    case "80042006":
                        MessageBox.Show(Properties.Resources.ErrorFileDoesNotExistBody,
                            Properties.Resources.ErrorFileDoesNotExistHeader);
                        break;
                    case "80042007":
                        MessageBox.Show(Properties.Resources.ErrorInsertingImageBody,
                            Properties.Resources.ErrorInsertingImageHeader);
                        break;
                    case "8004200a":
                        MessageBox.Show(Properties.Resources.ErrorPageDoesNotExistBody,
                            Properties.Resources.ErrorPageDoesNotExistHeader);
                        break;
                    case "8004200b":
                        MessageBox.Show(Properties.Resources.ErrorSectionReadOnlyBody,
                            Properties.Resources.ErrorSectionReadOnlyHeader);
                        break;
                    case "8004200c":
                        MessageBox.Show(Properties.Resources.ErrorPageReadOnlyBody,
                            Properties.Resources.ErrorPageReadOnlyHeader);
                        break;
                    case "8004200d":
                        MessageBox.Show(Properties.Resources.ErrorInsertingOutlineBody,
                            Properties.Resources.ErrorInsertingOutlineHeader);
                        break;
                    case "8004200e":
                        MessageBox.Show(Properties.Resources.ErrorCodeReport + " (Error #0x8004200e)",
                            Properties.Resources.ErrorPageObjectDoesNotExist);
                        break;
                    case "80042011":
                        MessageBox.Show(Properties.Resources.ErrorSectionGroupDoesNotExistBody,
                            Properties.Resources.ErrorSectionGroupDoesNotExistHeader);
                        break;
                    case "80042012":
                        MessageBox.Show(Properties.Resources.ErrorPageSectionGroupDoesNotExistBody,
                            Properties.Resources.ErrorPageSectionGroupDoesNotExistHeader);
                        break;
                    case "80042013":
                        MessageBox.Show(Properties.Resources.ErrorNoActiveSelectionBody,
                            Properties.Resources.ErrorNoActiveSelectionHeader);
                        break;
                    case "80042014":
                        MessageBox.Show(Properties.Resources.SelectorForm_Please_select_a_new_page,
                            Properties.Resources.SelectorForm_Page_not_found);
                        break;
                    case "80042015":
                        MessageBox.Show(Properties.Resources.ErrorNotebookDoesNotExistBody,
                            Properties.Resources.ErrorNotebookDoesNotExistHeader);
                        break;
                    case "80042016":
                        MessageBox.Show(Properties.Resources.ErrorInsertingFileBody,
                            Properties.Resources.ErrorInsertingFileHeader);
                        break;
                    case "80042017":
                        MessageBox.Show(Properties.Resources.ErrorInvalidNameBody,
                            Properties.Resources.ErrorInvalidNameHeader);
                        break;
                    case "80042018":
                        MessageBox.Show(Properties.Resources.ErrorSectionGroupDoesNotExistBody,
                            Properties.Resources.ErrorSectionGroupDoesNotExistHeader);
                        break;
                    case "8004201b":
                        MessageBox.Show(Properties.Resources.ErrorSectionUnreachableBody,
                            Properties.Resources.ErrorSectionUnreachableHeader);
                        break;
                    case "8004201c":
                        MessageBox.Show(Properties.Resources.ErrorCodeReport + " (Error #0x8004201c)",
                            Properties.Resources.ErrorActionDisabled);
                        break;
                    default:
                        MessageBox.Show(Properties.Resources.ErrorGenericBody,
                            Properties.Resources.ErrorGenericHeader);
                        break;
                }
                // Whichever message was shown, a caught exception closes the dialog with
                // DialogResult.No.
                DialogResult = DialogResult.No;
                Close();
            }
        }

        /// <summary>
        /// Cancel leaves the result properties as they were. The designer also sets this button as
        /// CancelButton, so Escape takes the same path.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the container created in the load handler, which holds the tree's image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. OK is the AcceptButton, so Enter runs the same click handler, and
        /// the Load event that builds the tree is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SelectorForm));
            treeView1 = new TreeView();
            btn_ok = new Button();
            btn_Cancel = new Button();
            cb_AlwaysHere = new CheckBox();
            SuspendLayout();
            // 
            // treeView1
            // 
            resources.ApplyResources(treeView1, "treeView1");
            treeView1.HideSelection = false;
            treeView1.ItemHeight = 18;
            treeView1.Name = "treeView1";
            // 
            // btn_ok
            // 
            resources.ApplyResources(btn_ok, "btn_ok");
            btn_ok.Name = "btn_ok";
            btn_ok.UseVisualStyleBackColor = true;
            btn_ok.Click += btn_ok_Click;
            // 
            // btn_Cancel
            // 
            resources.ApplyResources(btn_Cancel, "btn_Cancel");
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += btn_Cancel_Click;
            // 
            // cb_AlwaysHere
            // 
            resources.ApplyResources(cb_AlwaysHere, "cb_AlwaysHere");
            cb_AlwaysHere.Name = "cb_AlwaysHere";
            cb_AlwaysHere.UseVisualStyleBackColor = true;
            // 
            // SelectorForm
            // 
            AcceptButton = btn_ok;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btn_Cancel;
            Controls.Add(cb_AlwaysHere);
            Controls.Add(btn_Cancel);
            Controls.Add(btn_ok);
            Controls.Add(treeView1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += SelectorForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
