/*
 * Exposes a COM-visible package setup class for Snagit; its install and uninstall calls return
 * without doing any work.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OneNote2013.FormObjects;
using SNAGITLib;

namespace OneNote2013
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("D3094C4B-4E1B-4B1E-89ED-B8A6942B1E0A")]
    public class COneNote2013Package : MarshalByRefObject, SNAGITLib.IPackageSetup
    {
        /// <summary>
        /// Install and Uninstall have empty bodies and perform no setup steps.
        /// </summary>
        [ComVisible(true)]
        public void Install()
        {
        }

        [ComVisible(true)]
        public void Uninstall()
        {
        }
    }
}
