using System.Xml;
using System.Collections.Generic;

namespace OneNote2013.OneNoteAPI
{
    /// <summary>
    /// Represents a OneNote Section and its pages
    /// </summary>
    public class Section
    {
        #region Member Variables
        readonly Microsoft.Office.Interop.OneNote.Application _oneNoteXmlApi;

        readonly List<Page> _pages;

        readonly string _id;
        readonly string _name;
        readonly bool _isCurrentlyViewed;
        #endregion

        #region Properties
        /// <summary>
        /// List of pages contained in the section
        /// </summary>
        public List<Page> Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// OneNote ID for the Section
        /// </summary>
        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Section Name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Whether the section is what is currently being viewed
        /// </summary>
        public bool Selected
        {
            get { return _isCurrentlyViewed; }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Constructor
        /// </summary>
        public Section()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml">XML Structure of Section</param>
        /// <param name="oneNoteApi">reference to the ONenote Application for page creation</param>
        public Section(string xml, Microsoft.Office.Interop.OneNote.Application oneNoteApi)
        {
            _pages = new List<Page>();
            _oneNoteXmlApi = oneNoteApi;

            var doc = new XmlDocument();
            doc.LoadXml(xml);

            var namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("one", COneNote2013Output.OneNoteNamespace);

            XmlNode node = doc.SelectSingleNode("/one:Section", namespaceManager);
            _isCurrentlyViewed = false;
            //Read Attributes
            foreach (XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name)
                {
                    case "name":
                        _name = attribute.Value;
                        break;

                    case "ID":
                        _id = attribute.Value;
                        break;

                    case "isCurrentlyViewed":
                        _isCurrentlyViewed = true;
                        break;
                }
            }
            //Read Child Nodes
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName == "Page")
                {
                    _pages.Add(new Page(childNode.OuterXml, oneNoteApi));
                }
            }
        }

        /// <summary>
        /// The first page flagged as viewed. page is unchanged when false is returned.
        /// </summary>
        public bool GetSelectedPage(ref Page page)
        {
            foreach (Page sectPage in _pages)
            {
                if (sectPage.Selected)
                {
                    page = sectPage;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates a page at the end of this section titled pageName, holding the image
        /// </summary>
        /// <param name="pageName">title of the new page</param>
        /// <param name="imagePath">location of the image</param>
        public bool AddImageOnNewPage(string pageName, string imagePath)
        {
            string pageId;
            _oneNoteXmlApi.CreateNewPage(_id, out pageId);

            var doc = Page.GetContent(_oneNoteXmlApi, pageId);
            var title = doc.CreateElement("one", "Title", COneNote2013Output.OneNoteNamespace);
            var oe = doc.CreateElement("one", "OE", COneNote2013Output.OneNoteNamespace);
            var text = doc.CreateElement("one", "T", COneNote2013Output.OneNoteNamespace);
            text.AppendChild(doc.CreateCDataSection(pageName));
            oe.AppendChild(text);
            title.AppendChild(oe);
            doc.DocumentElement.PrependChild(title);
            doc.DocumentElement.AppendChild(Page.CreateImageOutline(doc, imagePath));

            _oneNoteXmlApi.UpdatePageContent(doc.OuterXml);
            return true;
        }
        #endregion
    }
}
