/*
 * Takes a Snagit capture into OneNote by one of four placement routes, and supplies Snagit's
 * output menu, options dialog and completion toaster. Snagit hands over its host object through
 * InitializeComponent and the package and preference folders through
 * SetComponentCategoryPreferences. Those fields are read later by the options dialog, the settings
 * load and the toaster icon path. Output reads the saved settings and forwards to
 * SelectOutputMenuItem with the matching id. That method runs one insert routine, turns any thrown
 * error into a message box, and shows a toaster on success. Each insert routine gets an image path
 * from SaveScreenCapture, passes it to OneNote through the API or a selector form, records the
 * page name, and deletes the file when it finishes normally.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using OneNote2013.OneNoteAPI;
using OneNote2013.Properties;
using SNAGITLib;
using CommonUtilAssembly;
using Microsoft.Office.Interop.OneNote;
using CommonUtilAssembly.CommonErrorFunctions;
using OneNote2013.FormObjects;

namespace OneNote2013
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("7E230376-4C82-4539-A828-CE1BB88A8F9F")]
    public partial class COneNote2013Output : MarshalByRefObject, SNAGITLib.IComponentInitialize, SNAGITLib.IComponentTerminate, SNAGITLib.IOutput2, SNAGITLib.IOutput, SNAGITLib.IOutputMenu, SNAGITLib.IPackageOptionsUI, SNAGITLib.IComponentWantsCategoryPreferences
    {
        /// <summary>
        /// Package folder from SetComponentCategoryPreferences; it stays empty until that call, so
        /// Path.Combine("", "OneNote.ico") in ShowToaster yields just "OneNote.ico".
        /// </summary>
        private string _dirPackage = "";
        /// <summary>
        /// Preference folder from SetComponentCategoryPreferences; it is copied into
        /// OneNoteSettings.PreferenceDirectory before every settings read and before the options
        /// dialog.
        /// </summary>
        private string _dirPrefs = "";
        /// <summary>
        /// ToasterCallback uses this to bring an existing OneNote window to the front.
        /// </summary>
        [DllImport("user32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Window show states for ShowWindowAsync; ToasterCallback passes SW_RESTORE so a minimized
        /// OneNote window is restored before it is focused.
        /// </summary>
        const int SW_SHOWNORMAL = 1;
        const int SW_SHOWMINIMIZED = 2;
        const int SW_SHOWMAXIMIZED = 3;
        const int SW_RESTORE = 9;
        public const string OneNoteNamespace = @"http://schemas.microsoft.com/office/onenote/2013/onenote";
        /// <summary>
        /// Null until InitializeComponent runs, or when the host object does not implement ISnagIt;
        /// every owner-window lookup falls back to IntPtr.Zero in that case.
        /// </summary>
        private ISnagIt _snagit;
        /// <summary>
        /// Set by each insert routine, including on failure, and shown as the toaster body text.
        /// </summary>
        private string _pageName;
        /// <summary>
        /// Refreshed at the start of every SelectOutputMenuItem call; a null value makes
        /// ShowToaster use ToasterWrapper instead.
        /// </summary>
        private ISnagitStatusReporterOutput _statusReporter;

        public void SetStatusReporter(ISnagitStatusReporterOutput statusReporter)
        {
            _statusReporter = statusReporter;
        }

        [ComVisible(true)]
        public void InitializeComponent(object obj, IComponent component, SNAGITLib.componentInitializeType type)
        {
            _snagit = obj as ISnagIt;
        }

        [ComVisible(true)]
        public void TerminateComponent(SNAGITLib.componentTerminateType termType)
        {
        }

        [ComVisible(true)]
        public string GetOutputMenuData()
        {
            // The id attributes "0" to "4" must match the case labels in SelectOutputMenuItem,
            // which receives the chosen id as a string.
            return "<menu> " +
                            "<menuitem label=\"" + Resources.MenuSendToCursor + "\" id=\"0\" /> " +
                            "<menuitem label=\"" + Resources.MenuSendToUnfiled + "\" id=\"1\"  /> " +
                            "<menuitem label=\"" + Resources.MenuSendToNewPage + "\" id=\"2\"  /> " +
                            "<menuitem label=\"" + Resources.MenuSendToCurPage + "\" id=\"3\" />" +
                            "<menuseparator /> " +
                            "<menuitem label=\"" + Resources.MenuOptions + "\" id=\"4\" />" +
                            "</menu>";
        }

        [ComVisible(true)]
        public void SelectOutputMenuItem(string id)
        {
            // The host is cast again on each call, so ShowToaster uses Snagit's own reporter only
            // when the host implements ISnagitStatusReporterOutput.
            SetStatusReporter(_snagit as ISnagitStatusReporterOutput);

            bool bSuccess = false;

            try
            {
                // An unknown id matches no route, and id "4" opens options without changing
                // bSuccess, so neither shows a toaster.
                switch (id)
                {
                    // Send to Cursor
                    case "0":
                        bSuccess = InsertAtCursor();
                        break;
                    // Send to Unfiled Notes
                    case "1":
                        bSuccess = InsertInUnfiled();
                        break;
                    // Send to New Page
                    case "2":
                        bSuccess = InsertInNewPage();
                        break;
                    // Manual Page Selection
                    case "3":
                        bSuccess = PromptForPage();
                        break;
                    // Show Options
                    case "4":
                        ShowPackageOptionsUI();
                        break;

                    default:
                        break;
                }

                // The toaster appears only when the chosen routine returned true; a cancelled
                // dialog or a failed insert skips it.
                if (bSuccess)
                {
                    ShowToaster();
                }
            }
            catch (Exception ex)
            {
                // The last eight characters of the exception message are lowercased and matched
                // against the codes below. For example, a message ending in "0x8004200A" gives
                // "8004200a" and shows the page-not-found text. Any other ending falls to the
                // generic message.
                switch (ex.Message.Substring(ex.Message.Length - 8).ToLower())
                {
                    case "80042002":    // Section failed to create
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorCreatingSectionBody, Resources.ErrorCreatingSectionHeader);
                        break;
                    case "80042003":    // Section failed to open
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorOpeningSectionBody, Resources.ErrorOpeningSectionHeader);
                        break;
                    case "80042004":    // Section does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorSectionDoesNotExistBody, Resources.ErrorSectionDoesNotExistHeader);
                        break;
                    case "80042005":    // Page does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorPageDoesNotExistBody, Resources.ErrorPageDoesNotExistHeader);
                        break;
                    case "80042006":    // File does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorFileDoesNotExistBody, Resources.ErrorFileDoesNotExistHeader);
                        break;
                    case "80042007":    // Image failed to be inserted
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorInsertingImageBody, Resources.ErrorInsertingImageHeader);
                        break;
                    // This shares its message text with the 80042005 case, just as 80042011 and
                    // 80042018 share the section-group text.
                    case "8004200a":    // Page does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorPageDoesNotExistBody, Resources.ErrorPageDoesNotExistHeader);
                        break;
                    case "8004200b":    // Operation cannot be applied because the notebook is read-only
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorSectionReadOnlyBody, Resources.ErrorSectionReadOnlyHeader);
                        break;
                    case "8004200c":    // Operation cannot be applied because the page is read-only
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorPageReadOnlyBody, Resources.ErrorPageReadOnlyHeader);
                        break;
                    case "8004200d":    // Failed to insert outline
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorInsertingOutlineBody, Resources.ErrorInsertingOutlineHeader);
                        break;
                    case "8004200e":    // Code Report: Page object with specified ID was not found
                        // The code-report cases append the code itself to a shared body text and
                        // use a specific header.
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorCodeReport + " (Error #0x8004200e)", Resources.ErrorPageObjectDoesNotExist);
                        break;
                    case "80042011":    // Section group does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorSectionGroupDoesNotExistBody, Resources.ErrorSectionGroupDoesNotExistHeader);
                        break;
                    case "80042012":    // Page/Section group does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorPageSectionGroupDoesNotExistBody, Resources.ErrorPageSectionGroupDoesNotExistHeader);
                        break;
                    case "80042013":    // No Active Selection
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorNoActiveSelectionBody, Resources.ErrorNoActiveSelectionHeader);
                        break;
                    case "80042014":    // Code Report: Object does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorCodeReport + " (Error #0x80042014)", Resources.ErrorObjectDoesNotExist);
                        break;
                    case "80042015":    // Notebook does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorNotebookDoesNotExistBody, Resources.ErrorNotebookDoesNotExistHeader);
                        break;
                    case "80042016":    // Error Inserting File
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorInsertingFileBody, Resources.ErrorInsertingFileHeader);
                        break;
                    case "80042017":    // Invalid Name
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorInvalidNameBody, Resources.ErrorInvalidNameHeader);
                        break;
                    case "80042018":    // Section group does not exist
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorSectionGroupDoesNotExistBody, Resources.ErrorSectionGroupDoesNotExistHeader);
                        break;
                    case "8004201b":    // Section is unreachable
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorSectionUnreachableBody, Resources.ErrorSectionUnreachableHeader);
                        break;
                    case "8004201c":    // Operation has been disabled. Code Report
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorCodeReport + " (Error #0x8004201c)", Resources.ErrorActionDisabled);
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorGenericBody, Resources.ErrorGenericHeader);
                        break;
                }
            }
        }

        /// <summary>
        /// Restores and focuses the first process named onenote, or launches it by that name when
        /// none is running. Any failure, such as a missing window handle or a launch error, shows
        /// the cannot-find-OneNote message instead of throwing.
        /// </summary>
        private void ToasterCallback()
        {
            try
            {
                Process[] existingOnenote = Process.GetProcessesByName("onenote");
                if (existingOnenote.Length > 0)
                {
                    // When several OneNote processes exist, only the first returned is brought
                    // forward.
                    ShowWindowAsync(existingOnenote[0].MainWindowHandle, SW_RESTORE);
                    SetForegroundWindow(existingOnenote[0].MainWindowHandle);
                }
                else
                {
                    Process.Start("onenote");
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Resources.ErrorCannotFindOneNoteBody, Resources.ErrorCannotFindOneNoteHeader);
            }

        }

        [ComVisible(true)]
        public void ShowPackageOptionsUI()
        {
            // The preference folder is set before the dialog is built, so the options it shows and
            // saves come from Snagit's folder.
            OneNoteSettings.PreferenceDirectory = _dirPrefs;
            // A missing host gives a zero owner handle, so the dialog has no Snagit owner window.
            IntPtr hwnd = _snagit == null ? IntPtr.Zero : (IntPtr)_snagit.TopLevelHWnd;
            DialogOptions dlgOptions = new DialogOptions(_dirPackage, hwnd);
            dlgOptions.ShowOptionsDialog();
        }

        [ComVisible(true)]
        public void Output()
        {
            // Settings are re-read on each call, and the first enabled flag wins in the order
            // cursor, unfiled, new page, prompt. For example, with InsertAtCursor false and
            // InsertInUnfiled true, id "1" runs. With no flag set, nothing is output.
            OneNoteSettings.PreferenceDirectory = _dirPrefs;
            OneNoteSettings.ReadXmlSettings();
            if (OneNoteSettings.InsertAtCursor)
            {
                SelectOutputMenuItem("0");
                return;
            }
            else if (OneNoteSettings.InsertInUnfiled)
            {
                SelectOutputMenuItem("1");
                return;
            }
            else if (OneNoteSettings.InsertInNewPage)
            {
                SelectOutputMenuItem("2");
                return;
            }
            else if (OneNoteSettings.PromptForPage)
            {
                SelectOutputMenuItem("3");
                return;
            }
        }

        [ComVisible(true)]
        public void SetComponentCategoryPreferences(SnagItOutputPreferences prefs)
        {
            // This is an explicit cast, so an object without IComponentCategoryPreferences throws
            // InvalidCastException here.
            IComponentCategoryPreferences iPrefs = (IComponentCategoryPreferences)prefs;

            _dirPackage = iPrefs.PackageDir;
            _dirPrefs = iPrefs.PreferencesDir;
        }

        private bool InsertAtCursor()
        {
            // When the insert fails, bError chooses the message: true shows the general output
            // error, and false shows the cursor-specific one.
            bool bSuccess = true;

            OneNote2013.OneNoteAPI.API onenote = new OneNote2013.OneNoteAPI.API();
            var imagePath = SaveScreenCapture();
            bool bError;
            if (!onenote.InsertImageAtCursor(imagePath, out bError))
            {
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(bError ? Resources.ErrorDuringOutput : Resources.ErrorDuringCursorOutput, Resources.ErrorInsertingImageHeader);
            }

            // The page name is taken and the image file deleted whether or not the insert
            // succeeded.
            _pageName = onenote.PageInsertedOn;
            File.Delete(imagePath);

            return bSuccess;
        }

        private bool InsertInUnfiled()
        {
            bool bSuccess = true;

            OneNote2013.OneNoteAPI.API onenote = new OneNote2013.OneNoteAPI.API();
            var imagePath = SaveScreenCapture();
            // Unlike InsertAtCursor, a failure here always shows the general output error.
            if (!onenote.AddImageInUnfNotes(imagePath))
            {
                bSuccess = false;
                System.Windows.Forms.MessageBox.Show(Resources.ErrorDuringOutput, Resources.ErrorInsertingImageHeader);
            }

            _pageName = onenote.PageInsertedOn;
            File.Delete(imagePath);

            return bSuccess;
        }

        private bool InsertInNewPage()
        {
            // Settings are read again here because the menu can reach this route directly, without
            // Output having loaded them first.
            OneNoteSettings.PreferenceDirectory = _dirPrefs;
            OneNoteSettings.ReadXmlSettings();

            bool bSuccess = true;

            OneNote2013.OneNoteAPI.API onenote = new OneNote2013.OneNoteAPI.API();
            var imagePath = SaveScreenCapture();

            // With a fixed section, the user only types a title, and the page is added to the
            // section stored in SectionId. Otherwise a notebook selector form is shown.
            if (OneNoteSettings.AlwaysInSection)
            {
                OneNote2013.FormObjects.PageTitle pageTitleForm = new OneNote2013.FormObjects.PageTitle();
                IntPtr hwnd = _snagit == null ? IntPtr.Zero : (IntPtr)_snagit.TopLevelHWnd;
                // Cancelling the title dialog leaves bSuccess false with no message, so no toaster
                // follows.
                if (pageTitleForm.ShowDialog(new Win32HWndWrapper(hwnd))== System.Windows.Forms.DialogResult.OK)
                {
                    _pageName = pageTitleForm.PageName;
                    OneNote2013.OneNoteAPI.Section secParent = new OneNote2013.OneNoteAPI.Section();
                    // GetSection fills secParent through the ref argument; a false return means
                    // SectionId could not be resolved and is reported as an output error.
                    if (onenote.Notebooks.GetSection(ref secParent, OneNoteSettings.SectionId))
                    {
                        if (!secParent.AddImageOnNewPage(pageTitleForm.PageName, imagePath))
                        {
                            bSuccess = false;
                            System.Windows.Forms.MessageBox.Show(Resources.ErrorDuringOutput, Resources.ErrorInsertingImageHeader);
                        }
                    }
                    else
                    {
                        bSuccess = false;
                        System.Windows.Forms.MessageBox.Show(Resources.ErrorDuringOutput, Resources.ErrorInsertingImageHeader);
                    }
                }
                else
                {
                    bSuccess = false;
                }

                // The title form is disposed on every path through this branch.
                pageTitleForm.Dispose();
            }
            else
            {
                DialogResult resSelector = System.Windows.Forms.DialogResult.None;
                SelectorForm frmSelector = new SelectorForm(onenote.Notebooks, imagePath, this._dirPackage, false, false);

                bSuccess = false;
                IntPtr hwnd = _snagit == null ? IntPtr.Zero : (IntPtr)_snagit.TopLevelHWnd;
                // The selector is shown again until the user either confirms or cancels; any other
                // result rebuilds the notebook tree from a fresh API instance and a new form, so a
                // stale hierarchy is not reused. The replaced form is disposed first.
                while (resSelector != DialogResult.OK && resSelector != System.Windows.Forms.DialogResult.Cancel)
                {
                    resSelector = frmSelector.ShowDialog(new Win32HWndWrapper(hwnd));
                    // A result other than OK or Cancel sets bSuccess false and builds a fresh API
                    // and form, and the loop shows the new form. OK ends the loop with true and
                    // Cancel ends it with false.
                    bSuccess = resSelector == DialogResult.OK;
                    if (!bSuccess)
                    {
                        frmSelector.Dispose();
                        onenote = new OneNote2013.OneNoteAPI.API();
                        frmSelector = new SelectorForm(onenote.Notebooks, imagePath, this._dirPackage, false, false);
                    }
                }

                // PageName is read before Dispose, from whichever form instance ended the loop.
                _pageName = frmSelector.PageName;
                frmSelector.Dispose();
            }

            // The image file is deleted after the dialogs close, on both the success and cancel
            // paths.
            File.Delete(imagePath);

            return bSuccess;
        }

        /// <summary>
        /// Runs the same selector loop as InsertInNewPage's non-section branch, passing true
        /// instead of false as the form's fourth argument. It does not read settings first.
        /// </summary>
        private bool PromptForPage()
        {
            OneNote2013.OneNoteAPI.API onenote = new OneNote2013.OneNoteAPI.API();
            var imagePath = SaveScreenCapture();
            DialogResult resSelector = System.Windows.Forms.DialogResult.None;
            SelectorForm frmSelector = new SelectorForm(onenote.Notebooks, imagePath, this._dirPackage, true, false);

            bool bSuccess = false;
            IntPtr hwnd = _snagit == null ? IntPtr.Zero : (IntPtr)_snagit.TopLevelHWnd;
            while (resSelector != DialogResult.OK && resSelector != System.Windows.Forms.DialogResult.Cancel)
            {
                resSelector = frmSelector.ShowDialog(new Win32HWndWrapper(hwnd));
                // Only OK counts as success; Cancel leaves bSuccess false, so SelectOutputMenuItem
                // shows no toaster.
                bSuccess = resSelector == DialogResult.OK;
                if (!bSuccess)
                {
                    frmSelector.Dispose();
                    onenote = new OneNote2013.OneNoteAPI.API();
                    frmSelector = new SelectorForm(onenote.Notebooks, imagePath, this._dirPackage, true, false);
                }
            }

            // The page name comes from the last form shown, which is disposed before the image
            // file is deleted.
            _pageName = frmSelector.PageName;
            frmSelector.Dispose();
            File.Delete(imagePath);

            return bSuccess;
        }

        [ComVisible(true)]
        public void CancelOutput()
        {
        }

        /// <summary>
        /// Shows the completion notification through Snagit's reporter when available, otherwise
        /// through ToasterWrapper with ToasterCallback as the click handler.
        /// </summary>
        public void ShowToaster()
        {
            //  show a notification
            var toasterHeader = Resources.ToasterHeader;
            // The icon is expected in the package folder set by SetComponentCategoryPreferences.
            var iconPath = Path.Combine(_dirPackage, "OneNote.ico");
            if (_statusReporter != null)
            {
                var pageName = _pageName;
                var toasterExtra = string.Empty;
                // The reporter takes ref arguments, so local copies are passed and _pageName
                // cannot be replaced by the callee.
                _statusReporter.ShowToaster(ref toasterHeader, ref pageName, ref iconPath, true, ref toasterExtra);
            }
            else
            {
                // In this fallback a click on the toaster runs ToasterCallback directly.
                ToasterWrapper.DisplayToaster(toasterHeader, _pageName, iconPath, new MyCallback(ToasterCallback));
            }
        }

        [ComVisible(true)]
        public void ToasterClicked()
        {
            // Snagit's reporter calls this when its toaster is clicked, so both toaster paths lead
            // to the same OneNote activation.
            ToasterCallback();
        }
    }
}
