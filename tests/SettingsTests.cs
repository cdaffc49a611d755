/*
 * Checks how OneNoteSettings reads and writes Settings.XML in the harness PreferencesDir. A
 * missing file is created with the defaults, values round-trip through the file, a wrong number of
 * placements is reset, and a malformed file is reported and rewritten.
 */
using System.IO;
using System.Text.RegularExpressions;
using OneNote2013.FormObjects;
using Xunit;

namespace OneNote2013.Tests
{
    /// <summary>
    /// Settings.XML in the preferences folder
    /// </summary>
    public class SettingsTests
    {
        private readonly Harness _harness = new Harness();

        private string SettingsFile
        {
            get { return Path.Combine(_harness.PreferencesDir, "Settings.XML"); }
        }

        [Fact]
        public void AMissingFileIsWrittenWithTheDefaultsAndReadBack()
        {
            OneNoteSettings.ReadXmlSettings();
            // Reading with no file present writes one in which InsertAtCursor is True.
            Assert.Contains("<InsertAtCursor>True</InsertAtCursor>", File.ReadAllText(SettingsFile));

            OneNoteSettings.SelectPromptForPage();
            // The ampersand and angle brackets must be escaped on write and restored on read for
            // the Equal below to pass.
            OneNoteSettings.SectionName = "R&D <Ideas>";
            OneNoteSettings.WriteXmlSettings();
            // Clearing memory first means the asserts can only be satisfied from the file.
            OneNoteSettings.SelectInsertAtCursor();
            OneNoteSettings.SectionName = "";
            OneNoteSettings.ReadXmlSettings();

            Assert.True(OneNoteSettings.PromptForPage);
            Assert.False(OneNoteSettings.InsertAtCursor);
            Assert.Equal("R&D <Ideas>", OneNoteSettings.SectionName);
        }

        [Theory]
        [InlineData("False")]
        [InlineData("True")]
        public void ZeroOrTwoPlacementsResetToTheCursor(string both)
        {
            Directory.CreateDirectory(_harness.PreferencesDir);
            // Both False leaves no placement and both True leaves two. Either way reading falls
            // back to cursor and rewrites the file with exactly one True.
            File.WriteAllText(SettingsFile, "<output_config>\n<InsertInUnfiled>" + both + "</InsertInUnfiled>\n" +
                "<InsertInNewPage>" + both + "</InsertInNewPage>\n</output_config>");

            OneNoteSettings.ReadXmlSettings();

            Assert.True(OneNoteSettings.InsertAtCursor);
            Assert.False(OneNoteSettings.InsertInUnfiled || OneNoteSettings.InsertInNewPage);
            Assert.Single(Regex.Matches(File.ReadAllText(SettingsFile), ">True<"));
        }

        [Fact]
        public void AMalformedFileIsReportedAndRewritten()
        {
            Directory.CreateDirectory(_harness.PreferencesDir);
            File.WriteAllText(SettingsFile, "<output_config>\n<InsertInUnfiled>True</InsertInUnfiled>\n<SectionName>A</Sect");

            // Drive lets the error window open and be recorded. The rewritten file still holds
            // InsertInUnfiled True from before the broken element.
            _harness.Drive(OneNoteSettings.ReadXmlSettings);

            Assert.Single(_harness.Windows);
            Assert.Contains("<InsertInUnfiled>True</InsertInUnfiled>", File.ReadAllText(SettingsFile));
        }
    }
}
