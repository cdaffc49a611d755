#region Using Directives
using System.Collections.Generic;
using Microsoft.Office.Interop.OneNote;
#endregion

namespace OneNote2013.OneNoteAPI
{
    /// <summary>
    /// API Entry point
    /// </summary>
    public class API
    {
        #region Member Variable
        readonly NoteBooks _notebooks;
        private string _pageInsertedOn;

        #endregion
        #region Properties
        /// <summary>
        /// NoteBook List
        /// </summary>
        public NoteBooks Notebooks
        {
            get { return _notebooks; }
        }
        public string PageInsertedOn
        {
            get { return _pageInsertedOn; }
            set { _pageInsertedOn = value; }
        }
        #endregion
        #region Interface
        /// <summary>
        /// Constructor 
        /// </summary>
        public API()
        {
            _notebooks = new NoteBooks();
        }

        /// <summary>
        /// Insert to the currently selected page
        /// </summary>
        /// <param name="fileLocation">Location of the image</param>
        /// <param name="pageSelected"> whether there was a page selected </param>
        /// <returns>whether there was a page selected and the operation was successful</returns>
        public bool InsertImageAtCursor(string fileLocation, out bool pageSelected)
        {
            // This is a placeholder, replaced through ref only when a selected page is found.
            var page = new Page();
           

            if (GetSelectedPage(ref page))
            {
                pageSelected = true;

                _pageInsertedOn = page.Name;

                // If insertion at the cursor fails, the image goes to a new page in unfiled notes
                // and false is returned with pageSelected true. So false does not mean nothing was
                // inserted, and PageInsertedOn then holds the new Snag name.
                if (page.AddPictureAtCursor(fileLocation) == false)
                {
                    AddImageInUnfNotes(fileLocation);
                    return false;
                }
            }
            else
            {
                // Nothing is inserted and PageInsertedOn keeps its previous value.
                pageSelected = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Insert at the end of the currently selected page
        /// </summary>
        /// <param name="fileLocation">
        /// location of image
        /// </param>
        public void InsertImageAtEnd(string fileLocation)
        {
            var page = new Page();

            if (GetSelectedPage(ref page))
            {
                _pageInsertedOn = page.Name;
                // The result is ignored. PageInsertedOn is set whether or not the insert worked.
                page.AddPictureAtEnd(fileLocation);
            }
        }

        /// <summary>
        /// finds a new sample page (using Snag{i}) and adds the image
        /// </summary>
        /// <param name="fileLocation"></param>
        /// <returns></returns>
        public bool AddImageInUnfNotes(string fileLocation)
        {
            // Picks the smallest i of at least 1 with no unfiled page named Snag{i}. For example,
            // with Snag1 and Snag3 present it picks Snag2. The page list is rescanned for every i
            // tried.
            int i = 1;
            while(true)
            {
                bool nameTaken = false;
                foreach(Page page in _notebooks.UnfiledNotes.Pages)
                {
                    if (page.Name == "Snag" + i.ToString())
                    {
                        nameTaken = true;
                        break;
                    }
                }
                if(!nameTaken)
                    break;
                i++;
            }
            _pageInsertedOn = "Snag" + i.ToString();
            return _notebooks.UnfiledNotes.AddImageOnNewPage("Snag" + i.ToString(), fileLocation);
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Looks only inside the notebook flagged as currently viewed. Unfiled notes are checked
        /// only when no notebook is viewed, so a viewed notebook with no selected section returns
        /// false.
        /// </summary>
        private bool GetSelectedPage(ref Page page)
        {
            NoteBook book = new NoteBook();
            if (_notebooks.GetSelectedNotebook(ref book))
            {
                Section sect = new Section();
                if (book.GetSelectedSection(ref sect))
                {
                    return sect.GetSelectedPage(ref page);
                }
            }
            else if (_notebooks.UnfiledNotes.Selected)
            {
                return _notebooks.UnfiledNotes.GetSelectedPage(ref page);
            }
            return false;
        }
        #endregion
    }
}
