/*
 * Tests reading and writing a .cuix menu package through Database.read and Database.write,
 * checking the FilerStatus code each returns and the content that survives a round trip. Most
 * tests start from the sample via Cuix.OpenSample. SampleVariant instead unpacks Sample.cuix with
 * SharpZipLib's FastZip, lets a test edit the unpacked .cui part files, and zips them again, so
 * damaged or altered packages can be given to read. AssertSampleContent holds the checks on the
 * sample's menu group, macro, workspace and toolbar that both the plain read and the
 * write-then-read tests use.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class DatabaseFileTests
    {
        /// <summary>
        /// Checks one value from each of several parts, so a read that drops or misreads a whole
        /// part fails here. The toolbar must hold exactly one item, which must be a ToolbarButton,
        /// and its macro reference must name the macro checked above, which ties the parts to each
        /// other.
        /// </summary>
        private static void AssertSampleContent(Database db)
        {
            Assert.Equal("SAMPLE", db.MenuGroup.MenuGroupName);
            Assert.Equal("^C^C_line", db.GetMenuMarco("ID_MM_LINE").PropMacro);
            Assert.Equal("Sample Classic", db.GetCurrentWorkSpace().WorkspaceName.AbcText);
            Assert.Equal("Sample Classic", db.DefaultWorkspaceName);
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            Assert.Equal("Draw", toolbar.ToolbarName.AbcText);
            ToolbarButton button = toolbar.ToolbarItems.Cast<ToolbarButton>().Single();
            Assert.Equal("ID_MM_LINE", button.MenuItem.MacroRef.MenuMacroID);
        }

        /// <summary>Sample.cuix unpacked, changed in its folder and packed again under a name of its own.</summary>
        internal static string SampleVariant(Action<string> change)
        {
            string folder = Cuix.NewFolder();
            // No file filter is given, so all entries of the copied package are extracted into
            // folder as plain files that the callback can edit.
            new FastZip().ExtractZip(Cuix.Copy("Sample.cuix"), folder, null);
            change(folder);
            // The package is written to another folder than the unpacked files, so CreateZip does
            // not pack its own output. Guid format "N" is 32 hex digits with no hyphens, and the
            // first eight of them keep the names of different variants apart.
            string path = Path.Combine(Cuix.NewFolder(), "Variant_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".cuix");
            // Recurse is true, so subfolders of the unpacked package are packed too, under the
            // same relative paths.
            new FastZip().CreateZip(path, folder, true, null);
            return path;
        }

        [Fact]
        public void ReadGivesTheParts()
        {
            Database db = Cuix.OpenSample();

            AssertSampleContent(db);
            // The part-name indexer gives the very object the typed property holds.
            Assert.Same(db.ToolbarRoot, db["ToolbarRoot"]);
        }

        [Fact]
        public void WrittenFileReadsBackWithTheSameContent()
        {
            Database db = Cuix.OpenSample();
            string path = Path.Combine(Cuix.NewFolder(), "Saved.cuix");

            // write reports failure through its status rather than by throwing, so kOk must be
            // checked before the file is reopened.
            Assert.Equal(FilerStatus.kOk, db.write(path));

            // The checks run on the Database that Cuix.Open makes from the written path, not on
            // the objects still held in db.
            AssertSampleContent(Cuix.Open(path));
        }

        [Fact]
        public void ReadOfAMissingFileOrOfAFileThatIsNoZipFails()
        {
            string folder = Cuix.NewFolder();
            string text = Path.Combine(folder, "Text.cuix");
            File.WriteAllText(text, "a menu file that is not a zip package");

            // Each call uses a fresh Database. A path with no file gives kFileNotFound, while an
            // existing file that is not a zip gives kBadCUIXFile, so callers can tell the two
            // failures apart.
            Assert.Equal(FilerStatus.kFileNotFound, new Database(new DatabaseSet(), true).read(Path.Combine(folder, "Missing.cuix")));
            Assert.Equal(FilerStatus.kBadCUIXFile, new Database(new DatabaseSet(), true).read(text));
        }

        [Fact]
        public void ReadTakesThePartsThatAreThereAndSkipsOnesThatAreNotXml()
        {
            // The variant has no Header.cui, a MenuGroup.cui cut off in the middle of an element,
            // and a PopMenuRoot.cui with the xlate attribute taken off the Circle item.
            string path = SampleVariant(folder =>
            {
                File.Delete(Path.Combine(folder, "Header.cui"));
                File.WriteAllText(Path.Combine(folder, "MenuGroup.cui"), "<MenuGroup Name=\"SAMPLE\"><MacroGroup");
                string popMenus = Path.Combine(folder, "PopMenuRoot.cui");
                File.WriteAllText(popMenus, File.ReadAllText(popMenus).Replace(" xlate=\"true\">Circle", ">Circle"));
            });
            Database db = new Database(new DatabaseSet(), true);

            // read still returns kOk. A missing part and a part that does not parse as XML are
            // both left out, and the other parts load as usual.
            Assert.Equal(FilerStatus.kOk, db.read(path));

            // The deleted part and the truncated part both leave their properties null.
            Assert.Null(db.Header);
            Assert.Null(db.MenuGroup);
            Assert.Equal("Draw", db.ToolbarRoot.GetToolBarByAlias("TB_DRAW").ToolbarName.AbcText);
            NameRef circle = db.PopMenuRoot.GetPopMenuByUID("ID_POP_DRAW").PopMenuSubElements.Cast<PopMenuItem>().Single().NameRef;
            Assert.Equal("Circle", circle.AbcText);
            // xlate is expected to be true even though the Replace above took the attribute out of
            // the file.
            Assert.True(circle.xlate);
        }

        [Fact]
        public void ReadReportsAPartOfTheWrongKind()
        {
            // This MenuGroup.cui is well-formed XML but holds a Toolbar element. Unlike the broken
            // XML above, which read skips, a part of the wrong kind makes read fail with
            // kWrongObjectType.
            string path = SampleVariant(folder =>
                File.WriteAllText(Path.Combine(folder, "MenuGroup.cui"), "<MenuGroup Name=\"SAMPLE\"><Toolbar /></MenuGroup>"));

            Assert.Equal(FilerStatus.kWrongObjectType, new Database(new DatabaseSet(), true).read(path));
        }

        [Fact]
        public void SavingOverTheOpenedFileReplacesIt()
        {
            Database db = Cuix.OpenSample();
            string path = db.CuixFilePathName;
            // The macro is changed so that the rewritten file can be told apart from the one it
            // replaces.
            db.GetMenuMarco("ID_MM_LINE").PropMacro = "^C^C_pline";

            Assert.Equal(FilerStatus.kOk, db.write(path));

            Assert.Equal("^C^C_pline", Cuix.Open(path).GetMenuMarco("ID_MM_LINE").PropMacro);
            // Saving over the opened file leaves no .cuix behind in the database's CuixTempPath.
            Assert.Empty(Directory.GetFiles(db.CuixTempPath, "*.cuix"));
        }

        [Fact]
        public void WriteFailsWithoutAPathOrAFolderOrAnythingToPack()
        {
            Database db = Cuix.OpenSample();

            // Three cases each give kCreateCUIXFail: an empty path, a path in a Missing folder
            // that is never created, and a Database that never read or built anything, so it has
            // nothing to pack.
            Assert.Equal(FilerStatus.kCreateCUIXFail, db.write(""));
            Assert.Equal(FilerStatus.kCreateCUIXFail, db.write(Path.Combine(Cuix.NewFolder(), "Missing", "Saved.cuix")));
            Assert.Equal(FilerStatus.kCreateCUIXFail, new Database(new DatabaseSet(), true).write(Path.Combine(Cuix.NewFolder(), "Empty.cuix")));
        }

        [Fact]
        public void DefaultDataIsWrittenWithEveryPartAndReadBack()
        {
            Database db = new Database(new DatabaseSet(), true);
            // buildDefaultData fills a database that has read no file, so it can be written like
            // an opened one.
            db.buildDefaultData();
            string path = Path.Combine(Cuix.NewFolder(), "New.cuix");

            Assert.Equal(FilerStatus.kOk, db.write(path));

            Database back = Cuix.Open(path);
            // The package written from default data unpacks to 19 .cui part files. Header and
            // MenuGroup are present, but there is no current workspace.
            Assert.Equal(19, Directory.GetFiles(back.CuixTempPath, "*.cui").Length);
            Assert.NotNull(back.Header);
            Assert.NotNull(back.MenuGroup);
            Assert.Null(back.GetCurrentWorkSpace());
        }

        [Fact]
        public void DefaultDataReplacesTheOpenedContent()
        {
            Database db = Cuix.OpenSample();

            // buildDefaultData throws away the sample's toolbars and macros rather than adding to
            // them.
            db.buildDefaultData();

            Assert.Null(db.ToolbarRoot.GetToolBarByAlias("TB_DRAW"));
            Assert.Null(db.GetMenuMarco("ID_MM_LINE"));
        }

        [Fact]
        public void AppendedPartIsWrittenIntoThePackageAndItsPartList()
        {
            Database db = Cuix.OpenSample();
            LSPFiles lisp = new LSPFiles(db);
            LSPFile file = new LSPFile(db);
            file.LSPFilePath = @"C:\lisp\tools.lsp";
            lisp.AddSubElement(file, -1);
            string path = Path.Combine(Cuix.NewFolder(), "Saved.cuix");

            // The new part is registered in three steps before the write: appendObj stores the
            // object under its part name, and addRelationship and addPartData enter its file name.
            // The last step is checked below in Menu_Package_Info.xml.
            Assert.True(db.appendObj("LSPFiles", lisp));
            Assert.True(db.addRelationship("/LSPFiles.cui"));
            Assert.True(db.addPartData("/LSPFiles.cui"));
            Assert.Equal(FilerStatus.kOk, db.write(path));

            Database back = Cuix.Open(path);
            Assert.Equal(@"C:\lisp\tools.lsp", back.LSPFiles.LISPFiles.Cast<LSPFile>().Single().LSPFilePath);
            Assert.Contains("PartData_Name=\"/LSPFiles.cui\"", File.ReadAllText(Path.Combine(back.CuixTempPath, "Menu_Package_Info.xml")));
        }

        [Fact]
        public void AppendObjKeepsThePartAlreadyThereUnderAnyCase()
        {
            Database db = Cuix.OpenSample();
            ToolbarRoot toolbars = db.ToolbarRoot;

            // appendObj returns false and stores nothing for a name already present in any case,
            // for an empty name, and for a null object. The indexer also ignores case, so
            // TOOLBARROOT finds the kept part.
            Assert.False(db.appendObj("toolbarroot", new ToolbarRoot(db)));
            Assert.False(db.appendObj("", new OverrideRoot(db)));
            Assert.False(db.appendObj("OverrideRoot", null));

            Assert.Same(toolbars, db["TOOLBARROOT"]);
            Assert.Null(db["OverrideRoot"]);
        }

        [Fact]
        public void CatalogueAndPartListTakeEachNameOnceAndOnlyOnAnOpenedDatabase()
        {
            Database fresh = new Database(new DatabaseSet(), true);
            // A Database that has read nothing refuses both kinds of entry, and its indexer gives
            // null for a part name.
            Assert.False(fresh.addRelationship("/LSPFiles.cui"));
            Assert.False(fresh.addPartData("/LSPFiles.cui"));
            Assert.Null(fresh["Header"]);

            Database db = Cuix.OpenSample();
            string path = Path.Combine(Cuix.NewFolder(), "Saved.cuix");
            // Both calls return true even though Header.cui is already a part of the sample, and
            // the second uses other case. The written part list must still name the file only once
            // when compared without regard to case.
            Assert.True(db.addRelationship("/Header.cui"));
            Assert.True(db.addPartData("/header.cui"));
            Assert.Equal(FilerStatus.kOk, db.write(path));

            string parts = File.ReadAllText(Path.Combine(Cuix.Open(path).CuixTempPath, "Menu_Package_Info.xml"));
            Assert.Single(Regex.Matches(parts, "/Header.cui", RegexOptions.IgnoreCase).Cast<Match>());
        }
    }
}
