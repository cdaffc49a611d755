using System;
using System.IO;
using SNAGITLib;

namespace OneNote2013
{
    public partial class COneNote2013Output
    {
        /// <summary>
        /// Saves the host's current capture as a PNG in a temporary file; the caller deletes it
        /// </summary>
        /// <returns>path of the saved capture</returns>
        private string SaveScreenCapture()
        {
            var imagePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            ((ISnagItImageDocumentSave)_snagit.SelectedDocument).SaveToFile(imagePath, snagImageFileType.siftPNG, null);
            return imagePath;
        }
    }
}
