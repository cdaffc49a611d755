/*
 * Loads the whole hierarchy from the OneNote application once, in the constructor, and keeps it as
 * NoteBook objects plus the unfiled notes section. Later lookups walk these cached lists without
 * querying the application again. The delete method removes an item from the cache and then
 * deletes it through the same application object. Each NoteBook and Section receives this shared
 * application instance for its own calls.
 */
#region Using Directives
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.OneNote;
#endregion

namespace OneNote2013.OneNoteAPI
{
    /// <summary>
    /// Collection of NoteBook Classes
    /// </summary>
    public class NoteBooks
    {
        #region Member Variables
        /// <summary>
        /// Filled once by the constructor, in the order the notebooks appear in the hierarchy XML.
        /// </summary>
        readonly List<NoteBook> _noteBooks;
        readonly Section _unfiledNote;
        /// <summary>
        /// Created in the constructor and passed to every NoteBook and Section built from the
        /// hierarchy, so their calls go through this one instance.
        /// </summary>
        readonly Microsoft.Office.Interop.OneNote.Application _oneNoteXmlApi; //Interface to OneNote API
        #endregion
        #region Properties

        public IEnumerable<NoteBook> Notebooks
        {
            get { return _noteBooks; }
        }

        public Section UnfiledNotes
        {
            get { return _unfiledNote; }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Constructor
        /// </summary>
        public NoteBooks()
        {
            _noteBooks = new List<NoteBook>();

            _oneNoteXmlApi = new Microsoft.Office.Interop.OneNote.Application();

            //Get NoteBook Hierarchy Xml
            string xml;
            // A null start node with page scope returns the full tree, down to pages, as one XML
            // string.
            _oneNoteXmlApi.GetHierarchy(null, HierarchyScope.hsPages, out xml);

            var doc = new XmlDocument();
            doc.LoadXml(xml);

            //Create Collection of each NoteBook
            foreach (XmlNode node in doc.LastChild.ChildNodes)
            {
                //NoteBooks are the only nodes containing Spaces, Pages sections are in Sections
                if (node.LocalName == "Notebook")
                {
                    // Only Notebook children of the root element become NoteBook objects, and each
                    // one parses its own XML fragment.
                    _noteBooks.Add(new NoteBook(node.OuterXml, _oneNoteXmlApi));
                }
            }

            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("one", COneNote2013Output.OneNoteNamespace);

            //Get Location of Unfiled Notes
            string sNoteLoc;
            // The unfiled notes section is found by an exact match of its path attribute against
            // this special location. A Section with that path must exist in the hierarchy;
            // otherwise SelectSingleNode yields null and the OuterXml access throws.
            _oneNoteXmlApi.GetSpecialLocation(SpecialLocation.slUnfiledNotesSection, out sNoteLoc);

            _unfiledNote = new Section(
                doc.SelectSingleNode("//one:Section[@path=\"" + sNoteLoc + "\"]", namespaceManager).OuterXml,
                _oneNoteXmlApi);
        }

        /// <summary>
        /// Deletes a notebook
        /// </summary>
        /// <param name="book"></param>
        /// <returns></returns>
        public bool DeleteNoteBook(ref NoteBook book)
        {
            // The notebook is removed from the cached list first. The OneNote deletion runs only
            // if it was in the list, so false means nothing was deleted.
            if (_noteBooks.Remove(book))
            {
                _oneNoteXmlApi.DeleteHierarchy(book.Id, System.DateTime.MinValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first notebook flagged as selected and leaves the argument untouched when
        /// none is; API.GetSelectedPage then falls back to unfiled notes.
        /// </summary>
        public bool GetSelectedNotebook(ref NoteBook notebook)
        {
            foreach (NoteBook noteBook in _noteBooks)
            {
                if (noteBook.Selected)
                {
                    notebook = noteBook;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get a section by its ID
        /// </summary>
        /// <param name="section"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool GetSection(ref Section section, string id)
        {
            // Searches each notebook's top-level sections before passing the search to its section
            // groups. The first Id match wins, and false is returned only after every notebook has
            // been searched.
            foreach (NoteBook book in _noteBooks)
            {
                foreach (Section sect in book.Sections)
                {
                    if (sect.Id == id)
                    {
                        section = sect;
                        return true;
                    }
                }
                foreach (SectionGroup group in book.SectionGroups)
                {
                    if (group.GetSection(ref section, id))
                        return true;
                }
            }
            return false;
        }
        #endregion
    }
}
