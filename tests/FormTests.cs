/*
 * Checks what SelectorForm and DialogOptions show or enable as they load. Each test shows the
 * form, reads controls by name through Harness.Get, and closes the form before asserting.
 */
using System;
using System.Windows.Forms;
using OneNote2013.FormObjects;
using OneNote2013.OneNoteAPI;
using Xunit;

namespace OneNote2013.Tests
{
    /// <summary>
    /// What the forms show or enable as they load
    /// </summary>
    public class FormTests
    {
        private readonly Harness _harness = new Harness();

        /// <summary>
        /// Going by the rows, pages are listed only when selectPage is true, and cb_AlwaysHere is
        /// visible only when both selectPage and returnSection are false.
        /// </summary>
        [Theory]
        [InlineData(false, false, true, false)]
        [InlineData(true, false, false, true)]
        [InlineData(false, true, false, false)]
        public void ThePickerShowsItsBoxAndPagesByMode(bool selectPage, bool returnSection, bool boxShown, bool pagesListed)
        {
            var form = new SelectorForm(new API().Notebooks, Harness.ImagePath, AppDomain.CurrentDomain.BaseDirectory, selectPage, returnSection);
            form.Show();
            var box = Harness.Get<CheckBox>(form, "cb_AlwaysHere").Visible;
            // Nodes[0].Nodes[0] is the first section of the first notebook, which is Meetings in
            // the harness data.
            var meetingsPages = Harness.Get<TreeView>(form, "treeView1").Nodes[0].Nodes[0].Nodes.Count;
            form.Close();

            Assert.Equal(boxShown, box);
            Assert.Equal(pagesListed, meetingsPages > 0);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PreferencesEnableTheSectionControlsOnlyForANewPage(bool newPage)
        {
            if (newPage)
                OneNoteSettings.SelectInsertInNewPage();
            else
                OneNoteSettings.SelectPromptForPage();
            // The mode is saved and memory is then reset to cursor, so the checked radio button on
            // the form can only come from the file.
            OneNoteSettings.WriteXmlSettings();
            OneNoteSettings.SelectInsertAtCursor();

            var form = new DialogOptions(AppDomain.CurrentDomain.BaseDirectory, IntPtr.Zero);
            form.Show();
            var shown = Harness.Get<RadioButton>(form, newPage ? "rdb_NewPage" : "rdb_Prompt").Checked;
            var box = Harness.Get<CheckBox>(form, "cb_AlwaysIn").Enabled;
            var pick = Harness.Get<Button>(form, "btn_pickSection").Enabled;
            form.Close();

            Assert.True(shown);
            Assert.Equal(newPage, box);
            Assert.Equal(newPage, pick);
        }
    }
}
