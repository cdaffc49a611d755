// Stand-in for Microsoft.Office.Interop.OneNote. The real interop talks to a running notes
// application over COM; this one keeps the notebooks in one XML file in the 2013 hierarchy schema,
// named by the environment variable ONENOTE_XML, and saves every change to it.
#region Using Directives
using System;
using System.Runtime.InteropServices;
using System.Xml;
#endregion

namespace Microsoft.Office.Interop.OneNote
{
    /// <summary>
    /// How deep GetHierarchy reads
    /// </summary>
    public enum HierarchyScope
    {
        hsPages = 4
    }

    /// <summary>
    /// Places that GetSpecialLocation finds
    /// </summary>
    public enum SpecialLocation
    {
        slUnfiledNotesSection = 2
    }

    /// <summary>
    /// What GetPageContent reads beside the content
    /// </summary>
    public enum PageInfo
    {
        piSelection = 2
    }

    /// <summary>
    /// The notes application, over the file that ONENOTE_XML names
    /// </summary>
    public class Application
    {
        #region Member Variables
        private const string OneNoteNamespace = "http://schemas.microsoft.com/office/onenote/2013/onenote";
        private readonly string _storePath;
        #endregion

        #region Interface
        /// <summary>
        /// Constructor
        /// </summary>
        public Application()
        {
            _storePath = Environment.GetEnvironmentVariable("ONENOTE_XML");
        }

        /// <summary>
        /// The hierarchy from startNodeId down, or all of it when it is null; pages come without
        /// their content
        /// </summary>
        public void GetHierarchy(string startNodeId, HierarchyScope scope, out string xml)
        {
            var doc = Load();
            var start = startNodeId == null ? doc.DocumentElement : Find(doc, startNodeId);
            var pages = start.GetElementsByTagName("Page", OneNoteNamespace);
            for (int i = 0; i < pages.Count; i++)
            {
                ((XmlElement)pages[i]).IsEmpty = true;
            }
            xml = start.OuterXml;
        }

        /// <summary>
        /// The path of a special location
        /// </summary>
        public void GetSpecialLocation(SpecialLocation location, out string path)
        {
            var unfiled = (XmlElement)Load().GetElementsByTagName("UnfiledNotes", OneNoteNamespace)[0];
            path = ((XmlElement)unfiled.GetElementsByTagName("Section", OneNoteNamespace)[0]).GetAttribute("path");
        }

        /// <summary>
        /// Removes the notebook, section group, section or page with this ID
        /// </summary>
        public void DeleteHierarchy(string objectId, DateTime expectedLastModified)
        {
            var doc = Load();
            var node = Find(doc, objectId);
            node.ParentNode.RemoveChild(node);
            doc.Save(_storePath);
        }

        /// <summary>
        /// Adds an empty page at the end of a section
        /// </summary>
        public void CreateNewPage(string sectionId, out string pageId)
        {
            var doc = Load();
            var page = doc.CreateElement("one", "Page", OneNoteNamespace);
            pageId = Guid.NewGuid().ToString("B").ToUpperInvariant();
            page.SetAttribute("ID", pageId);
            page.SetAttribute("name", "");
            Find(doc, sectionId).AppendChild(page);
            doc.Save(_storePath);
        }

        /// <summary>
        /// The page with its content and its selected marks
        /// </summary>
        public void GetPageContent(string pageId, out string xml, PageInfo pageInfo)
        {
            xml = Find(Load(), pageId).OuterXml;
        }

        /// <summary>
        /// The page with the ID of the given page takes its content, and its name from the title
        /// </summary>
        public void UpdatePageContent(string pageXml)
        {
            var given = new XmlDocument();
            given.LoadXml(pageXml);
            var doc = Load();
            var page = Find(doc, given.DocumentElement.GetAttribute("ID"));

            page.IsEmpty = true;
            foreach (XmlNode child in given.DocumentElement.ChildNodes)
            {
                page.AppendChild(doc.ImportNode(child, true));
            }
            var title = given.DocumentElement.GetElementsByTagName("Title", OneNoteNamespace);
            if (title.Count > 0)
            {
                page.SetAttribute("name", title[0].InnerText);
            }
            doc.Save(_storePath);
        }
        #endregion

        #region Helper Functions
        private XmlDocument Load()
        {
            var doc = new XmlDocument();
            doc.Load(_storePath);
            return doc;
        }

        /// <summary>
        /// The element with this ID; an unknown ID fails as the notes application's does
        /// </summary>
        private static XmlElement Find(XmlDocument doc, string id)
        {
            foreach (XmlElement element in doc.GetElementsByTagName("*"))
            {
                if (element.GetAttribute("ID") == id)
                {
                    return element;
                }
            }
            throw new COMException("Exception from HRESULT: 0x80042014", unchecked((int)0x80042014));
        }
        #endregion
    }
}
