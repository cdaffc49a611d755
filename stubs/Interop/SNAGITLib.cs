// Stand-in for SNAGITLib, the type library of the screen-capture host that loads the plug-in.
// It declares only the types and members that the plug-in and the host stand-in use.

namespace SNAGITLib
{
    #region Component
    /// <summary>
    /// A component known to the host
    /// </summary>
    public interface IComponent
    {
    }

    /// <summary>
    /// How a component is initialised
    /// </summary>
    public enum componentInitializeType
    {
    }

    /// <summary>
    /// How a component is terminated
    /// </summary>
    public enum componentTerminateType
    {
    }

    /// <summary>
    /// Called by the host once the component is loaded; obj is the host itself
    /// </summary>
    public interface IComponentInitialize
    {
        void InitializeComponent(object obj, IComponent component, componentInitializeType type);
    }

    /// <summary>
    /// Called by the host before the component is unloaded
    /// </summary>
    public interface IComponentTerminate
    {
        void TerminateComponent(componentTerminateType termType);
    }

    /// <summary>
    /// Preferences of an output, as the host hands them in
    /// </summary>
    public interface SnagItOutputPreferences
    {
    }

    /// <summary>
    /// The folders that the host gives a component
    /// </summary>
    public interface IComponentCategoryPreferences
    {
        /// <summary>
        /// Folder that the package was installed in
        /// </summary>
        string PackageDir { get; }

        /// <summary>
        /// Folder that the package keeps its preferences in
        /// </summary>
        string PreferencesDir { get; }
    }

    /// <summary>
    /// Implemented by a component that wants its folders
    /// </summary>
    public interface IComponentWantsCategoryPreferences
    {
        void SetComponentCategoryPreferences(SnagItOutputPreferences prefs);
    }
    #endregion

    #region Output
    /// <summary>
    /// An output that the host sends the current capture to
    /// </summary>
    public interface IOutput
    {
        void Output();
        void CancelOutput();
    }

    /// <summary>
    /// An output whose notification can be clicked
    /// </summary>
    public interface IOutput2
    {
        void ToasterClicked();
    }

    /// <summary>
    /// An output with a menu of its own; the menu is XML of menuitem elements whose ids come back
    /// to SelectOutputMenuItem
    /// </summary>
    public interface IOutputMenu
    {
        string GetOutputMenuData();
        void SelectOutputMenuItem(string id);
    }

    /// <summary>
    /// An output with an options dialog
    /// </summary>
    public interface IPackageOptionsUI
    {
        void ShowPackageOptionsUI();
    }

    /// <summary>
    /// Called by the host when the package is installed or removed
    /// </summary>
    public interface IPackageSetup
    {
        void Install();
        void Uninstall();
    }
    #endregion

    #region Host
    /// <summary>
    /// The host application
    /// </summary>
    public interface ISnagIt
    {
        /// <summary>
        /// Handle of the host's main window
        /// </summary>
        int TopLevelHWnd { get; }

        /// <summary>
        /// The current capture, an ISnagItImageDocumentSave
        /// </summary>
        object SelectedDocument { get; }
    }

    /// <summary>
    /// Image file formats the host writes
    /// </summary>
    public enum snagImageFileType
    {
        siftPNG
    }

    /// <summary>
    /// A capture that can be written to a file
    /// </summary>
    public interface ISnagItImageDocumentSave
    {
        void SaveToFile(string fileName, snagImageFileType type, object options);
    }

    /// <summary>
    /// The host's notifications
    /// </summary>
    public interface ISnagitStatusReporterOutput
    {
        void ShowToaster(ref string header, ref string text, ref string iconPath, bool clickable, ref string extra);
    }
    #endregion
}
