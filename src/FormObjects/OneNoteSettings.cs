/*
 * Holds the insertion settings as static state shared by every caller and persists them to an XML
 * file under PreferenceDirectory. Four flags name the insertion mode. The Select methods set all
 * four at once so that exactly one is true, and Read falls back to insert-at-cursor when the file
 * does not hold exactly one True mode. ReadXmlSettings loads the file and, when it is missing,
 * unreadable or rejected, writes the current values back so a file exists. PreferenceDirectory has
 * to be set before reading or writing, since every path is built from it.
 */
#region

using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace OneNote2013.FormObjects
{
  internal static class OneNoteSettings
  {
    //settings
    private static bool _insertAtCursor = true;
    /// <summary>
    /// The other three mode flags start false, so before any file is read the mode is
    /// insert-at-cursor.
    /// </summary>
    private static bool _insertInUnfiled;
    private static bool _promptForPage;
    private static bool _insertInNewPage;
    /// <summary>
    /// Independent of the mode flags; the dialog lets it be edited only while the new-page mode is
    /// selected.
    /// </summary>
    private static bool _alwaysInSection;
    private static string _sectionName = "";
    private static string _sectionId = "";
    private static string _preferenceDirectory;

    /// <summary>
    /// Starts with a backslash and is appended directly to the directory, so a directory Prefs
    /// yields Prefs\Settings.XML.
    /// </summary>
    private const string File = "\\Settings.XML";

    /// <summary>
    /// The mode flags are read-only from outside; they change only through the Select methods or
    /// Read.
    /// </summary>
    public static bool PromptForPage
    {
      get { return _promptForPage; }
    }

    public static bool InsertInUnfiled
    {
      get { return _insertInUnfiled; }
    }

    public static bool InsertAtCursor
    {
      get { return _insertAtCursor; }
    }

    public static bool InsertInNewPage
    {
      get { return _insertInNewPage; }
    }


    public static bool AlwaysInSection
    {
      get { return _alwaysInSection; }
      set { _alwaysInSection = value; }
    }

    public static string SectionName
    {
      get { return _sectionName; }
      set { _sectionName = value; }
    }

    public static string SectionId
    {
      get { return _sectionId; }
      set { _sectionId = value; }
    }

    public static string PreferenceDirectory
    {
      get { return _preferenceDirectory; }
      set { _preferenceDirectory = value; }
    }

    public static void ReadXmlSettings()
    {
      var readOk = false;
      // A missing directory or file skips Read, leaving readOk false. The in-memory values, which
      // are the defaults on first use, are then written out as a fresh file.
      if (Directory.Exists(PreferenceDirectory) && System.IO.File.Exists(_preferenceDirectory + File))
        readOk = Read();
      if (!readOk)
        WriteXmlSettings();
    }

    /// <summary>
    /// Serializes all seven values under an output_config root. Booleans go through
    /// Convert.ToString, giving True or False, which is the exact text Read compares against.
    /// </summary>
    public static void WriteXmlSettings()
    {
      // Creates the directory on the first save so the writer can open the file inside it.
      if (!Directory.Exists(_preferenceDirectory))
        Directory.CreateDirectory(_preferenceDirectory + "\\");
      try
      {
        var xmlConfig = new XmlTextWriter(_preferenceDirectory + File, Encoding.UTF8)
        {
          Formatting = Formatting.Indented
        };

        xmlConfig.WriteStartElement("output_config");

        xmlConfig.WriteStartElement("PromptForPage");
        xmlConfig.WriteString(Convert.ToString(_promptForPage));
        xmlConfig.WriteEndElement();

        xmlConfig.WriteStartElement("InsertAtCursor");
        xmlConfig.WriteString(Convert.ToString(_insertAtCursor));
        xmlConfig.WriteEndElement();

        xmlConfig.WriteStartElement("InsertInUnfiled");
        xmlConfig.WriteString(Convert.ToString(_insertInUnfiled));
        xmlConfig.WriteEndElement();

        xmlConfig.WriteStartElement("InsertInNewPage");
        xmlConfig.WriteString(Convert.ToString(_insertInNewPage));
        xmlConfig.WriteEndElement();

        xmlConfig.WriteStartElement("AlwaysInSection");
        xmlConfig.WriteString(Convert.ToString(_alwaysInSection));
        xmlConfig.WriteEndElement();

        xmlConfig.WriteStartElement("SectionName");
        xmlConfig.WriteString(_sectionName);
        xmlConfig.WriteEndElement();

        xmlConfig.WriteStartElement("SectionId");
        xmlConfig.WriteString(_sectionId);
        xmlConfig.WriteEndElement();

        xmlConfig.WriteEndElement();

        // Closing flushes the writer and releases the file so a later Read can open it.
        xmlConfig.Close();
      }
      catch (Exception e)
      {
        // Write failures are shown to the user and not rethrown, so callers carry on with the
        // in-memory values.
        MessageBox.Show(e.Message);
      }
    }

    /// <summary>
    /// Returns true only when the file parses and exactly one mode element holds True; n counts
    /// those elements.
    /// </summary>
    private static bool Read()
    {
      ushort n = 0;
      XmlTextReader xmlConfig = null;

      try
      {
        xmlConfig = new XmlTextReader(_preferenceDirectory + File);
        xmlConfig.DtdProcessing = DtdProcessing.Ignore;
        xmlConfig.XmlResolver = null;

        while (xmlConfig.Read())
        {
          if (xmlConfig.NodeType == XmlNodeType.Element)
          {
            switch (xmlConfig.Name)
            {
              // Each True mode element clears the other three flags, so a later True overrides an
              // earlier one while n still records both.
              case "PromptForPage":
                if (xmlConfig.ReadInnerXml() == "True")
                {
                  _promptForPage = true;
                  _insertAtCursor = false;
                  _insertInUnfiled = false;
                  _insertInNewPage = false;
                  n++;
                }
                else
                  _promptForPage = false;
                break;
              case "InsertAtCursor":
                if (xmlConfig.ReadInnerXml() == "True")
                {
                  _promptForPage = false;
                  _insertAtCursor = true;
                  _insertInUnfiled = false;
                  _insertInNewPage = false;
                  n++;
                }
                else
                  _insertAtCursor = false;
                break;
              case "InsertInUnfiled":
                if (xmlConfig.ReadInnerXml() == "True")
                {
                  _promptForPage = false;
                  _insertAtCursor = false;
                  _insertInUnfiled = true;
                  _insertInNewPage = false;
                  n++;
                }
                else
                  _insertInUnfiled = false;
                break;
              case "InsertInNewPage":
                if (xmlConfig.ReadInnerXml() == "True")
                {
                  _promptForPage = false;
                  _insertInNewPage = true;
                  _insertAtCursor = false;
                  _insertInUnfiled = false;
                  n++;
                }
                else
                  _insertInNewPage = false;
                break;
              case "AlwaysInSection":
                // Any text other than True, including False or empty, turns the option off.
                _alwaysInSection = xmlConfig.ReadInnerXml() == "True";
                break;
              case "SectionName":
                // Takes the element's text content and moves the reader past its end tag.
                _sectionName = xmlConfig.ReadElementContentAsString();
                break;
              case "SectionId":
                _sectionId = xmlConfig.ReadElementContentAsString();
                break;
            }
          }
        }

        xmlConfig.Close();
      }
      catch (Exception e)
      {
        // Closed first, so that the caller can rewrite the file.
        if (xmlConfig != null)
          xmlConfig.Close();
        // Returning false makes ReadXmlSettings overwrite the file with whatever values were
        // loaded before the error.
        MessageBox.Show(e.Message);
        return false;
      }

      // A file with PromptForPage and InsertInUnfiled both True gives n = 2, and one with all four
      // False gives n = 0. Both cases reset to insert-at-cursor and return false, so the caller
      // rewrites the file.
      if (n != 1)
      {
        //no option is set, make one default.
        _insertAtCursor = true;
        _insertInUnfiled = false;
        _promptForPage = false;
        _insertInNewPage = false;
        return false;
      }

      return true;
    }

    /*Lazy wrappers here :D*/
    public static void SelectInsertAtCursor()
    {
      // Each Select method sets all four flags so that exactly one mode is true; nothing is saved
      // until WriteXmlSettings runs.
      _insertAtCursor = true;
      _insertInUnfiled = false;
      _promptForPage = false;
      _insertInNewPage = false;
    }

    public static void SelectPromptForPage()
    {
      _insertAtCursor = false;
      _insertInUnfiled = false;
      _promptForPage = true;
      _insertInNewPage = false;
    }

    public static void SelectInsertInUnfiled()
    {
      _insertAtCursor = false;
      _insertInUnfiled = true;
      _promptForPage = false;
      _insertInNewPage = false;
    }

    public static void SelectInsertInNewPage()
    {
      _insertAtCursor = false;
      _insertInUnfiled = false;
      _promptForPage = false;
      _insertInNewPage = true;
    }
  }
}
