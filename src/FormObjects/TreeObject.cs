using System.Windows.Forms;

namespace OneNote2013.FormObjects
{
    /// <summary>
    /// Tagged Tree Node containing object and type to be returned
    /// </summary>
    public class TreeObject : TreeNode
    {
        #region Member Variables
        private readonly string _name;
        private readonly string _objType;
        /// <summary>
        /// Null for nodes built without an item. Callers check ObjectType before casting Item to
        /// Section or Page.
        /// </summary>
        private readonly object _obj;
        #endregion
        #region Properties
        /// <summary>
        /// Node Text
        /// </summary>
        public string NodeText
        {
            // This is the constructor name, kept even if the node's Text is changed later.
            get { return _name; }
        }
        /// <summary>
        /// Type of object in node (SectionGroup, Section or NoteBook)
        /// </summary>
        public string ObjectType
        {
            // SelectorForm uses the lowercase strings "notebook", "sectiongroup", "section" and
            // "page". The comparison is case-sensitive.
            get { return _objType; }
        }
        /// <summary>
        /// Whether Node has an object
        /// </summary>
        public bool ContainsObject
        {
            get { return _obj != null; }
        }
        /// <summary>
        /// Object contained
        /// </summary>
        public object Item
        {
            get { return _obj; }
        }
        #endregion
        #region Interface

        /// <summary>
        /// Build a node with no object
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="objectType"></param>
        public TreeObject(string Name, string objectType) : base(Name)
        {
            _name = Name;
            _objType = objectType;
        }

        /// <summary>
        /// The image indices point into the tree's ImageList. SelectorForm fills indices 0 to 4.
        /// </summary>
        public TreeObject(string Name, string objectType, int imageIndex, int selectedImageIndex)
            : base(Name, imageIndex, selectedImageIndex)
        {
            _name = Name;
            _objType = objectType;
        }

        /// <summary>
        /// Build a node with an object
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="objectType"></param>
        /// <param name="item"></param>
        public TreeObject(string Name, string objectType, object item) : this(Name, objectType)
        {
            _obj = item;
        }

        public TreeObject(string Name, string objectType, int imageIndex, int selectedImageIndex, object item)
            : this(Name, objectType, imageIndex, selectedImageIndex)
        {
            _obj = item;
        }
        #endregion
    }
}
