using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Microsoft.Office.Interop.OneNote;

namespace OneNote2013.OneNoteAPI
{
    /// <summary>
    /// Represents a OneNote Page
    /// </summary>
    public class Page
    {
        #region Member Variables
        readonly Microsoft.Office.Interop.OneNote.Application _oneNoteXmlApi;

        readonly string _id;
        readonly string _name;
        readonly bool _isCurrentlyViewed;
        #endregion

        #region Properties
        /// <summary>
        /// OneNote ID for the Page
        /// </summary>
        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Page Name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Whether the page is what is currently being viewed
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
        public Page()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml">XML Structure of Page</param>
        /// <param name="oneNoteApi">reference to the ONenote Application for page changes</param>
        public Page(string xml, Microsoft.Office.Interop.OneNote.Application oneNoteApi)
        {
            _oneNoteXmlApi = oneNoteApi;

            var doc = new XmlDocument();
            doc.LoadXml(xml);

            var namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("one", COneNote2013Output.OneNoteNamespace);

            XmlNode node = doc.SelectSingleNode("/one:Page", namespaceManager);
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
        }

        /// <summary>
        /// Adds the image in a new outline at the end of the page
        /// </summary>
        /// <param name="imagePath">location of the image</param>
        public bool AddPictureAtEnd(string imagePath)
        {
            var doc = GetContent(_oneNoteXmlApi, _id);
            doc.DocumentElement.AppendChild(CreateImageOutline(doc, imagePath));
            _oneNoteXmlApi.UpdatePageContent(doc.OuterXml);
            return true;
        }

        /// <summary>
        /// Adds the image in a new paragraph right after the one holding the cursor
        /// </summary>
        /// <param name="imagePath">location of the image</param>
        /// <returns>false when the page has no cursor</returns>
        public bool AddPictureAtCursor(string imagePath)
        {
            var doc = GetContent(_oneNoteXmlApi, _id);
            var namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("one", COneNote2013Output.OneNoteNamespace);

            XmlNode cursor = doc.SelectSingleNode("//*[@selected='all']/ancestor-or-self::one:OE[1]", namespaceManager);
            if (cursor == null)
            {
                return false;
            }

            cursor.ParentNode.InsertAfter(CreateImageParagraph(doc, imagePath), cursor);
            _oneNoteXmlApi.UpdatePageContent(doc.OuterXml);
            return true;
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// The page as stored, with its content and the selected marks
        /// </summary>
        internal static XmlDocument GetContent(Microsoft.Office.Interop.OneNote.Application oneNoteApi, string pageId)
        {
            string xml;
            oneNoteApi.GetPageContent(pageId, out xml, PageInfo.piSelection);
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// An outline holding the image in its only paragraph
        /// </summary>
        internal static XmlElement CreateImageOutline(XmlDocument doc, string imagePath)
        {
            var outline = doc.CreateElement("one", "Outline", COneNote2013Output.OneNoteNamespace);
            var children = doc.CreateElement("one", "OEChildren", COneNote2013Output.OneNoteNamespace);
            children.AppendChild(CreateImageParagraph(doc, imagePath));
            outline.AppendChild(children);
            return outline;
        }

        /// <summary>
        /// A paragraph holding the image
        /// </summary>
        private static XmlElement CreateImageParagraph(XmlDocument doc, string imagePath)
        {
            var oe = doc.CreateElement("one", "OE", COneNote2013Output.OneNoteNamespace);
            oe.AppendChild(CreateImage(doc, imagePath));
            return oe;
        }

        /// <summary>
        /// The image with its size and its data in base64, so the file can go once it is sent
        /// </summary>
        private static XmlElement CreateImage(XmlDocument doc, string imagePath)
        {
            byte[] data = File.ReadAllBytes(imagePath);
            ImageSize imageSize;
            using (var image = Image.FromStream(new MemoryStream(data)))
            {
                imageSize = new ImageSize(image.Width, image.Height);
            }

            var imageElement = doc.CreateElement("one", "Image", COneNote2013Output.OneNoteNamespace);
            var size = doc.CreateElement("one", "Size", COneNote2013Output.OneNoteNamespace);
            size.SetAttribute("width", imageSize.Width);
            size.SetAttribute("height", imageSize.Height);
            var dataElement = doc.CreateElement("one", "Data", COneNote2013Output.OneNoteNamespace);
            dataElement.InnerText = Convert.ToBase64String(data);
            imageElement.AppendChild(size);
            imageElement.AppendChild(dataElement);
            return imageElement;
        }
        #endregion
    }
}
