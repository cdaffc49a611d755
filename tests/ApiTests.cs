/*
 * Tests the API and its notebook tree directly against the XML store held by Harness. Each test
 * first edits the store through Harness.Edit and only then constructs API, so the new API sees the
 * edited hierarchy. It then calls an API method and reads the store back through Harness.Store to
 * check where pages and images ended up.
 */
using System.Xml;
using OneNote2013.OneNoteAPI;
using Xunit;

namespace OneNote2013.Tests
{
    /// <summary>
    /// The notebook hierarchy and the placing of images
    /// </summary>
    public class ApiTests
    {
        private readonly Harness _harness = new Harness();

        /// <summary>
        /// Creates a one-prefixed element of the given kind in the harness namespace, sets its name
        /// and ID, and appends it to parent; returning the appended element lets calls nest, as
        /// GetSectionSearchesNestedGroups does.
        /// </summary>
        private static XmlElement Add(XmlElement parent, string kind, string name, string id)
        {
            var element = parent.OwnerDocument.CreateElement("one", kind, Harness.OneNoteNamespace);
            element.SetAttribute("name", name);
            element.SetAttribute("ID", id);
            return (XmlElement)parent.AppendChild(element);
        }

        [Fact]
        public void UnfiledPagesTakeTheFirstFreeSnagNumber()
        {
            // With Snag1 and Snag3 already present, the first unused number is 2, so the new page
            // must be Snag2, not Snag4.
            _harness.Edit(store =>
            {
                var unfiled = Harness.Find(store, "Section", "Unfiled Notes");
                Add(unfiled, "Page", "Snag1", "{P1}");
                Add(unfiled, "Page", "Snag3", "{P3}");
            });
            var api = new API();

            Assert.True(api.AddImageInUnfNotes(Harness.ImagePath));

            Assert.Equal("Snag2", api.PageInsertedOn);
            Assert.NotNull(Harness.Find(_harness.Store(), "Page", "Snag2"));
        }

        [Fact]
        public void AViewedPageWithoutACursorSendsToUnfiledNotes()
        {
            // Clears selected on the third T element in document order, which leaves the viewed
            // page with no cursor.
            _harness.Edit(doc => ((XmlElement)doc.GetElementsByTagName("T", Harness.OneNoteNamespace)[2]).RemoveAttribute("selected"));
            var api = new API();
            bool pageSelected;

            // False means nothing went in at a cursor, yet pageSelected is still true; the image
            // goes onto a new Snag1 page in Unfiled Notes, and Weekly review gets none.
            Assert.False(api.InsertImageAtCursor(Harness.ImagePath, out pageSelected));

            Assert.True(pageSelected);
            Assert.Equal("Snag1", api.PageInsertedOn);
            var store = _harness.Store();
            Assert.Equal("Unfiled Notes", Harness.Find(store, "Page", "Snag1").ParentNode.Attributes["name"].Value);
            Assert.Equal(0, Harness.Images(Harness.Find(store, "Page", "Weekly review")));
        }

        [Fact]
        public void GetSectionSearchesNestedGroups()
        {
            // Nests Older under Archive and puts section 2011 inside it, two group levels deep, so
            // GetSection must search inside groups within groups to find {S2011}.
            _harness.Edit(store => Add(Add(Harness.Find(store, "SectionGroup", "Archive"), "SectionGroup", "Older", "{G2}"), "Section", "2011", "{S2011}"));
            var notebooks = new API().Notebooks;
            var section = new Section();

            Assert.True(notebooks.GetSection(ref section, "{S2011}"));
            Assert.Equal("2011", section.Name);
            Assert.False(notebooks.GetSection(ref section, "{missing}"));
        }

        [Fact]
        public void DeletesRemoveOnlyTheirOwnChildren()
        {
            // The indexes below depend on the harness hierarchy: Work is selected, Meetings is its
            // first section, Archive is its first group, and Personal is the second notebook.
            var notebooks = new API().Notebooks;
            var work = new NoteBook();
            notebooks.GetSelectedNotebook(ref work);
            var meetings = work.Sections[0];
            var archive = work.SectionGroups[0];
            var inArchive = archive.Sections[0];
            var personal = new System.Collections.Generic.List<NoteBook>(notebooks.Notebooks)[1];

            Assert.True(work.DeleteSection(ref meetings));
            // A section inside a group is not a direct child of the notebook, so DeleteSection
            // returns false and 2012 stays in the store.
            Assert.False(work.DeleteSection(ref inArchive));
            Assert.NotNull(Harness.Find(_harness.Store(), "Section", "2012"));
            Assert.True(work.DeleteSectionGroup(ref archive));
            Assert.True(notebooks.DeleteNoteBook(ref personal));

            var store = _harness.Store();
            Assert.Null(Harness.Find(store, "Section", "Meetings"));
            Assert.Null(Harness.Find(store, "SectionGroup", "Archive"));
            Assert.Null(Harness.Find(store, "Notebook", "Personal"));
            // Ideas, a sibling of the deleted items, must survive every delete.
            Assert.NotNull(Harness.Find(store, "Section", "Ideas"));
        }
    }
}
