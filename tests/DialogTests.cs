/*
 * Drives the command paths that open forms. Harness.Run takes a command id and one handler per
 * window, in the order the windows open. Harness records each window's title in Windows, so a test
 * can assert the exact sequence of dialogs. Run returns what the command printed; the store and
 * OneNoteSettings are then read back to see where the page went and what was saved.
 */
using System.Windows.Forms;
using System.Xml;
using OneNote2013.FormObjects;
using Xunit;

namespace OneNote2013.Tests
{
    /// <summary>
    /// The commands that open the options dialog, the picker or the page-title dialog
    /// </summary>
    public class DialogTests
    {
        private readonly Harness _harness = new Harness();

        /// <summary>
        /// Counts the images on the named page in a fresh read of the store.
        /// </summary>
        private int ImagesOn(string page)
        {
            return Harness.Images(Harness.Find(_harness.Store(), "Page", page));
        }

        /// <summary>
        /// Saves Ideas as the section that every new page goes into
        /// </summary>
        private static void RememberIdeas()
        {
            OneNoteSettings.AlwaysInSection = true;
            // This ID must be the one the harness gives Ideas, because
            // NewPageInTheSavedSectionAsksOnlyForTheTitle expects the page to land there.
            OneNoteSettings.SectionId = "{6F1A2C30-0005-4E55-9C6B-1A2B3C4D5E01}";
            OneNoteSettings.WriteXmlSettings();
        }

        [Fact]
        public void PreferencesNeedASectionAndSaveTheOnePicked()
        {
            bool cursorShown = false, sectionControlsEnabled = true;
            // Command 4 opens Preferences. The first OK has New Page and Always In checked but no
            // section picked, so an error box opens. Closing it returns to Preferences, where the
            // picker is opened and 2012 is chosen. The final OK then saves.
            _harness.Run("4",
                form =>
                {
                    // Read before any change: the defaults show Insert at Cursor with the section
                    // controls disabled.
                    cursorShown = Harness.Get<RadioButton>(form, "rdb_InsertAtCursor").Checked;
                    sectionControlsEnabled = Harness.Get<CheckBox>(form, "cb_AlwaysIn").Enabled;
                    Harness.Get<RadioButton>(form, "rdb_NewPage").Checked = true;
                    Harness.Get<CheckBox>(form, "cb_AlwaysIn").Checked = true;
                    Harness.Click(form, "btn_Ok");
                },
                form => form.Close(),
                form => Harness.Click(form, "btn_pickSection"),
                form =>
                {
                    Harness.Select(form, "Work", "Archive", "2012");
                    Harness.Click(form, "btn_ok");
                },
                form => Harness.Click(form, "btn_Ok"));

            Assert.True(cursorShown);
            Assert.False(sectionControlsEnabled);
            Assert.Equal(new[] { "Preferences", "OneNote 2013 Output Error", "Preferences", "Send to", "Preferences" }, _harness.Windows);
            // Resets the values in memory so the asserts below can pass only if ReadXmlSettings
            // restores them from the file.
            OneNoteSettings.SelectInsertAtCursor();
            OneNoteSettings.SectionName = "";
            OneNoteSettings.ReadXmlSettings();
            Assert.True(OneNoteSettings.InsertInNewPage);
            Assert.True(OneNoteSettings.AlwaysInSection);
            Assert.Equal("2012", OneNoteSettings.SectionName);
            Assert.Equal("{6F1A2C30-0008-4E55-9C6B-1A2B3C4D5E01}", OneNoteSettings.SectionId);
        }

        [Fact]
        public void NewPageGoesIntoTheSectionPickedAndTitled()
        {
            // Command 2 opens the picker. Choosing only the Work notebook node raises Section Not
            // Selected. After that box closes, the picker reopens so Ideas can be chosen, and the
            // title dialog names the page.
            var printed = _harness.Run("2",
                form =>
                {
                    Harness.Select(form, "Work");
                    Harness.Click(form, "btn_ok");
                },
                form => form.Close(),
                form =>
                {
                    Harness.Select(form, "Work", "Ideas");
                    Harness.Click(form, "btn_ok");
                },
                form => Harness.Title(form, "Sketch"));

            Assert.Equal(new[] { "Send to", "Section Not Selected", "Send to", "Page Title" }, _harness.Windows);
            Assert.Equal("Screen capture sent to OneNote: Sketch", printed.Trim());
            Assert.Equal("Ideas", Harness.Find(_harness.Store(), "Page", "Sketch").ParentNode.Attributes["name"].Value);
            Assert.Equal(1, ImagesOn("Sketch"));
        }

        [Fact]
        public void NewPageInTheSavedSectionAsksOnlyForTheTitle()
        {
            RememberIdeas();

            // With a section saved, the picker never opens and only the title dialog appears.
            _harness.Run("2", form => Harness.Title(form, "Sketch"));

            Assert.Equal(new[] { "Page Title" }, _harness.Windows);
            Assert.Equal("Ideas", Harness.Find(_harness.Store(), "Page", "Sketch").ParentNode.Attributes["name"].Value);
        }

        [Fact]
        public void CurrentPageGetsTheImageAtItsEnd()
        {
            // Command 3 lists pages in the picker; choosing the Backlog page under Ideas adds the
            // image to that page.
            var printed = _harness.Run("3", form =>
            {
                Harness.Select(form, "Work", "Ideas", "Backlog");
                Harness.Click(form, "btn_ok");
            });

            Assert.Equal("Screen capture sent to OneNote: Backlog", printed.Trim());
            Assert.Equal(1, ImagesOn("Backlog"));
        }

        private void DeleteIdeas()
        {
            _harness.Edit(store =>
            {
                var ideas = Harness.Find(store, "Section", "Ideas");
                ideas.ParentNode.RemoveChild(ideas);
            });
        }

        [Fact]
        public void ANotesApplicationErrorIsDecodedIntoItsMessage()
        {
            RememberIdeas();

            // Ideas is removed while the title dialog is open, so creating the page fails after
            // the title is given.
            var printed = _harness.Run("2", form =>
            {
                DeleteIdeas();
                Harness.Title(form, "Sketch");
            });

            // Nothing is printed, and the second window is titled with the error text itself.
            Assert.Equal("", printed);
            Assert.Equal(new[] { "Page Title", "The object requested does not exist." }, _harness.Windows);
        }

        [Fact]
        public void AFailedNewPageOpensTheSectionPickerAgain()
        {
            var boxShownAgain = false;
            // Deleting Ideas during titling makes creation fail with Page not found. Once that box
            // closes, the picker reopens with cb_AlwaysHere visible, and choosing Meetings lets
            // the retry succeed.
            var printed = _harness.Run("2",
                form =>
                {
                    Harness.Select(form, "Work", "Ideas");
                    Harness.Click(form, "btn_ok");
                },
                form =>
                {
                    DeleteIdeas();
                    Harness.Title(form, "Sketch");
                },
                form => form.Close(),
                form =>
                {
                    boxShownAgain = Harness.Get<CheckBox>(form, "cb_AlwaysHere").Visible;
                    Harness.Select(form, "Work", "Meetings");
                    Harness.Click(form, "btn_ok");
                },
                form => Harness.Title(form, "Sketch"));

            Assert.Equal(new[] { "Send to", "Page Title", "Page not found", "Send to", "Page Title" }, _harness.Windows);
            Assert.True(boxShownAgain);
            Assert.Equal("Screen capture sent to OneNote: Sketch", printed.Trim());
            Assert.Equal("Meetings", Harness.Find(_harness.Store(), "Page", "Sketch").ParentNode.Attributes["name"].Value);
        }
    }
}
