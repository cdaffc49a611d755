namespace OneNote2013.OneNoteAPI
{
    /// <summary>
    /// Represents the size of an image
    /// </summary>
    public class ImageSize
    {
        #region Member Variables
        private readonly bool _isValid;
        private readonly int _width;
        private readonly int _height;
        #endregion

        #region Properties
        /// <summary>
        /// Whether the Sizes are valid
        /// </summary>
        public bool Valid
        {
            get { return _isValid; }
        }

        /// <summary>
        /// Width of image
        /// </summary>
        public string Width
        {
            get { return _width.ToString(); }
        }

        /// <summary>
        /// Height of image
        /// </summary>
        public string Height
        {
            get { return _height.ToString(); }
        }
        #endregion

        #region Interface
        /// <summary>
        /// Constructor
        /// </summary>
        public ImageSize()
        {
            _width = 0;
            _height = 0;
            _isValid = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="width">
        /// Width in inches
        /// </param>
        /// <param name="height">
        /// Height in inches
        /// </param>
        public ImageSize(int width, int height)
        {
            // Width or height at or below zero leaves both at 0 and Valid false. Width and Height
            // then return "0".
            if (width > 0 && height > 0)
            {
                _width = width;
                _height = height;
                _isValid = true;
            }
            else
            {
                _isValid = false;
            }
        }
        #endregion
    }
}
