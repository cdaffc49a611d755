using System.Xml;
using Microsoft.Office.Interop.OneNote;
using System.Collections.Generic;

namespace OneNote2013.OneNoteAPI
{
    /// <summary>
    /// Represents a OneNote NoteBook and its contents
    /// </summary>
    public class NoteBook
    {
        #region Member Variables
        readonly Microsoft.Office.Interop.OneNote.Application _oneNoteXmlApi;

        readonly List<Section> _sections;
        readonly List<SectionGroup> _sectionGroups;

        readonly string _xml;
        readonly string _id;
        readonly string _name;
        string _path;
        readonly string _nickName;
        readonly bool _isCurrentlyViewed;
        string _color;
        #endregion

        #region Properties
        /// <summary>
        /// List of sections contained in the notebook
        /// </summary>
        public List<Section> Sections
        {
            get { return _sections; }
        }

        /// <summary>
        /// List of SectionGroups
        /// </summary>
        public List<SectionGroup> SectionGroups
        {
            get { return _sectionGroups; }
        }

        /// <summary>
        /// Original XML
        /// </summary>
        public string Xml
        {
            get { return _xml; }
        }

        /// <summary>
        /// OneNote ID for the Notebook
        /// </summary>
        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Whether the notebook is what is currently being viewed
        /// </summary>
        public bool Selected
        {
            get { return _isCurrentlyViewed; }
        }

        /// <summary>
        /// Notebook Name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
        /// <summary>
        /// Notebook Nickname
        /// </summary>
        public string NickName
        {
            get { return _nickName; }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Constructor
        /// </summary>
        public NoteBook()
        {
            
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml">XML Structure of Notebook</param>
        /// <param name="oneNoteApi">reference to the ONenote Application for section/page creation</param>
        public NoteBook(string xml, Microsoft.Office.Interop.OneNote.Application oneNoteApi)
        {
            _sections = new List<Section>();
            _sectionGroups = new List<SectionGroup>();

            _oneNoteXmlApi = oneNoteApi;
            _xml = xml;

            var doc = new XmlDocument();
            doc.LoadXml(_xml);

            var namespaceManager = new XmlNamespaceManager(doc.NameTable);
            // The "one" prefix must map to this schema URI. XML in another namespace makes
            // SelectSingleNode return null, and the attribute loop then throws.
            namespaceManager.AddNamespace("one", COneNote2013Output.OneNoteNamespace);

            XmlNode node = doc.SelectSingleNode("/one:Notebook", namespaceManager);
            // Only the presence of isCurrentlyViewed is checked, not its value.
            _isCurrentlyViewed = false;
            //Read Attributes
            foreach (XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name)
                {
                    case "name":
                        _name = attribute.Value;
                        break;

                    case "nickname":
                        _nickName = attribute.Value;
                        break;

                    case "ID":
                        _id = attribute.Value;
                        break;

                    case "path":
                        _path = attribute.Value;
                        break;

                    case "color":
                        _color = attribute.Value;
                        break;

                    case "isCurrentlyViewed":
                        _isCurrentlyViewed = true;
                        break;
                }
            }
            //Read Child Nodes
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // Only direct Section and SectionGroup children are kept; other elements are
                // dropped. Each child's XML is parsed again by its own constructor.
                if (childNode.LocalName == "Section")
                {
                    _sections.Add(new Section(childNode.OuterXml, oneNoteApi));
                }
                else if (childNode.LocalName == "SectionGroup")
                {
                    _sectionGroups.Add(new SectionGroup(childNode.OuterXml, oneNoteApi));
                }
            }
        }

        /// <summary>
        /// Deletes a section that is a child to this notebook
        /// </summary>
        /// <param name="sect"></param>
        /// <returns></returns>
        public bool DeleteSection(ref Section sect)
        {
            // Only sections in this notebook's direct list are deleted. A section inside a group
            // returns false and is left alone in the note app.
            if (_sections.Remove(sect))
            {
                _oneNoteXmlApi.DeleteHierarchy(sect.Id, System.DateTime.MinValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes a section group that is a child of this notebook
        /// </summary>
        /// <param name="sectGroup"></param>
        /// <returns></returns>
        public bool DeleteSectionGroup(ref SectionGroup sectGroup)
        {
            if (_sectionGroups.Remove(sectGroup))
            {
                _oneNoteXmlApi.DeleteHierarchy(sectGroup.Id, System.DateTime.MinValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Direct sections are searched before groups, in document order, and the first selected
        /// one wins. retSect is unchanged when false is returned.
        /// </summary>
        public bool GetSelectedSection(ref Section retSect)
        {
            foreach (Section sect in _sections)
            {
                if (sect.Selected)
                {
                    retSect = sect;
                    return true;
                }
            }

            foreach (SectionGroup sectGroup in _sectionGroups)
            {
                if (sectGroup.GetSelectedSection(ref retSect))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
