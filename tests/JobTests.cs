/*
 * Runs each command id through Harness.Run and checks what it prints and the store it leaves. The
 * ids are: menu returns the menu XML, 1 sends to Unfiled Notes, 0 inserts at the cursor, and
 * output follows the placement saved in the settings file.
 */
using System;
using System.Xml;
using OneNote2013.FormObjects;
using Xunit;

namespace OneNote2013.Tests
{
    /// <summary>
    /// Each command of the plug-in, run through the host stand-in
    /// </summary>
    public class JobTests
    {
        private readonly Harness _harness = new Harness();

        [Fact]
        public void MenuListsTheFiveItems()
        {
            var menu = new XmlDocument();
            menu.LoadXml(_harness.Run("menu"));

            var items = menu.GetElementsByTagName("menuitem");
            Assert.Equal(5, items.Count);
            // Item 4 has id 4, the Preferences command that DialogTests runs as "4".
            Assert.Equal("Send to New Page...", ((XmlElement)items[2]).GetAttribute("label"));
            Assert.Equal("Preferences...", ((XmlElement)items[4]).GetAttribute("label"));
            Assert.Equal("4", ((XmlElement)items[4]).GetAttribute("id"));
        }

        [Fact]
        public void UnfiledTwiceAddsSnag1AndSnag2WithTheImage()
        {
            // Each run takes the first free Snag number, so the second run gives Snag2.
            Assert.Equal("Screen capture sent to OneNote: Snag1", _harness.Run("1").Trim());
            Assert.Equal("Screen capture sent to OneNote: Snag2", _harness.Run("1").Trim());

            var store = _harness.Store();
            var unfiled = (XmlElement)store.GetElementsByTagName("UnfiledNotes", Harness.OneNoteNamespace)[0];
            var snag2 = Harness.Find(store, "Page", "Snag2");
            // Pages sit in a section under UnfiledNotes, hence the grandparent comparison.
            Assert.Same(unfiled, Harness.Find(store, "Page", "Snag1").ParentNode.ParentNode);
            Assert.Same(unfiled, snag2.ParentNode.ParentNode);
            var size = (XmlElement)snag2.GetElementsByTagName("Size", Harness.OneNoteNamespace)[0];
            // The width comes from the image at Harness.ImagePath. 0x89 is the first byte of the
            // PNG signature, which shows that Data holds the image file base64-encoded.
            Assert.Equal("32", size.GetAttribute("width"));
            var data = snag2.GetElementsByTagName("Data", Harness.OneNoteNamespace)[0].InnerText;
            Assert.Equal(0x89, Convert.FromBase64String(data)[0]);
        }

        [Fact]
        public void CursorPutsTheImageRightAfterTheCursorParagraph()
        {
            Assert.Equal("Screen capture sent to OneNote: Weekly review", _harness.Run("0").Trim());

            var page = Harness.Find(_harness.Store(), "Page", "Weekly review");
            var paragraphs = page.GetElementsByTagName("OE", Harness.OneNoteNamespace);
            // Paragraphs in document order: the image gets its own paragraph right after Action
            // items, the cursor paragraph, and before Next steps.
            Assert.Equal("Action items", paragraphs[2].InnerText);
            Assert.Equal(1, Harness.Images((XmlElement)paragraphs[3]));
            Assert.Equal("Next steps", paragraphs[4].InnerText);
        }

        [Fact]
        public void CursorWithoutAViewedPageShowsTheCursorError()
        {
            // Without isCurrentlyViewed on Work no page counts as viewed, so the command prints
            // nothing, shows one error box and adds no image anywhere.
            _harness.Edit(store => Harness.Find(store, "Notebook", "Work").RemoveAttribute("isCurrentlyViewed"));

            Assert.Equal("", _harness.Run("0"));

            Assert.Equal(new[] { "Problem Inserting Image" }, _harness.Windows);
            Assert.Equal(0, Harness.Images(_harness.Store().DocumentElement));
        }

        [Fact]
        public void OutputSendsAsTheSettingsFileSays()
        {
            OneNoteSettings.SelectInsertInUnfiled();
            OneNoteSettings.WriteXmlSettings();
            // Memory is reset to cursor after saving Unfiled, so a Snag1 result shows that the
            // output command reads the file.
            OneNoteSettings.SelectInsertAtCursor();

            Assert.Equal("Screen capture sent to OneNote: Snag1", _harness.Run("output").Trim());
        }
    }
}
