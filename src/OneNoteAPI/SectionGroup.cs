using System.Xml;
using System.Collections.Generic;

namespace OneNote2013.OneNoteAPI
{
    /// <summary>
    /// Represents a OneNote SectionGroup and its contents
    /// </summary>
    public class SectionGroup
    {
        #region Member Variables
        readonly List<Section> _sections;
        readonly List<SectionGroup> _sectionGroups;

        readonly string _id;
        readonly string _name;
        #endregion

        #region Properties
        /// <summary>
        /// List of sections contained in the group
        /// </summary>
        public List<Section> Sections
        {
            get { return _sections; }
        }

        /// <summary>
        /// List of SectionGroups contained in the group
        /// </summary>
        public List<SectionGroup> SectionGroups
        {
            get { return _sectionGroups; }
        }

        /// <summary>
        /// OneNote ID for the SectionGroup
        /// </summary>
        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// SectionGroup Name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml">XML Structure of SectionGroup</param>
        /// <param name="oneNoteApi">reference to the ONenote Application for page creation</param>
        public SectionGroup(string xml, Microsoft.Office.Interop.OneNote.Application oneNoteApi)
        {
            _sections = new List<Section>();
            _sectionGroups = new List<SectionGroup>();

            var doc = new XmlDocument();
            doc.LoadXml(xml);

            var namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("one", COneNote2013Output.OneNoteNamespace);

            XmlNode node = doc.SelectSingleNode("/one:SectionGroup", namespaceManager);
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
                }
            }
            //Read Child Nodes
            foreach (XmlNode childNode in node.ChildNodes)
            {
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
        /// Direct sections are searched before nested groups, and the first selected one wins.
        /// retSect is unchanged when false is returned.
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

        /// <summary>
        /// Get a section of this group or of its nested groups by its ID
        /// </summary>
        /// <param name="section"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool GetSection(ref Section section, string id)
        {
            foreach (Section sect in _sections)
            {
                if (sect.Id == id)
                {
                    section = sect;
                    return true;
                }
            }

            foreach (SectionGroup group in _sectionGroups)
            {
                if (group.GetSection(ref section, id))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
