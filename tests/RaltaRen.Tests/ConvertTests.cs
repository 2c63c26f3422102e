/*
 * Tests of image-name conversion. dbConvert(source, reference, saved) writes a converted .cuix
 * and, next to it, a .txt file with one line per macro image entry. A Database made with true
 * converts known names on read, unless an image of that name is in the package. A Database made
 * with false keeps the names. Failure statuses are checked for a missing file, a file that is not
 * a zip and a package without relationships.
 */
using System.IO;
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class ConvertTests
    {
        /// <summary>Sample.cuix with images of the other product on the macro of the "Line" button.</summary>
        private static string SampleWithImages(string small, string large, string extraFile = null)
        {
            // The callback edits the unpacked MenuGroup.cui, adding SmallImage and LargeImage
            // elements right after the Line macro's command. If extraFile is given, it also writes
            // a file of that name into the package folder.
            return DatabaseFileTests.SampleVariant(folder =>
            {
                string menuGroup = Path.Combine(folder, "MenuGroup.cui");
                File.WriteAllText(menuGroup, File.ReadAllText(menuGroup).Replace("<Command>^C^C_line</Command>",
                    "<Command>^C^C_line</Command><SmallImage Name=\"" + small + "\" /><LargeImage Name=\"" + large + "\" />"));
                if (extraFile != null)
                {
                    File.WriteAllText(Path.Combine(folder, extraFile), "image");
                }
            });
        }

        [Fact]
        public void ConvertedFileHasTheImageNamesOfThisProduct()
        {
            string source = SampleWithImages("RCDATA_16_ZOOWIN", "RCDATA_32_ZOOWIN");
            string saved = Path.Combine(Cuix.NewFolder(), "Converted.cuix");

            // Sample.cuix with images is the source and Partial.cuix the reference; both image
            // names become ZWRC_ZOOWIN.
            Assert.Equal(FilerStatus.kOk, new Database(new DatabaseSet(), true).dbConvert(source, Cuix.Copy("Partial.cuix"), saved));

            ToolbarButton button = Cuix.LineButton(Cuix.Open(saved));
            Assert.Equal("ZWRC_ZOOWIN", button.PropSmallImage);
            Assert.Equal("ZWRC_ZOOWIN", button.PropLargeImage);
            // The .txt file is found by swapping the saved path's extension, and it keeps the
            // original names next to the lowercase id.
            Assert.Contains("{\"id_zoom_w\", \"RCDATA_16_ZOOWIN\", \"RCDATA_32_ZOOWIN\"},", File.ReadAllLines(Path.ChangeExtension(saved, "txt")));
        }

        [Fact]
        public void ConvertListsTheImagesOfTheReferenceMacros()
        {
            string reference = DatabaseFileTests.SampleVariant(folder =>
            {
                string menuGroup = Path.Combine(folder, "MenuGroup.cui");
                File.WriteAllText(menuGroup, File.ReadAllText(menuGroup).Replace("<Command>^C^C_line</Command>",
                    "<Command>^C^C_line</Command><SmallImage Name=\"Line16.bmp\" /><LargeImage Name=\"Line32.bmp\" />"));
            });
            string saved = Path.Combine(Cuix.NewFolder(), "Converted.cuix");

            // Here the roles are swapped: the sample with images is the reference, and its Line
            // macro's images are listed under "id_mm_line".
            Assert.Equal(FilerStatus.kOk, new Database(new DatabaseSet(), true).dbConvert(Cuix.Copy("Partial.cuix"), reference, saved));

            Assert.Contains("{\"id_mm_line\", \"Line16.bmp\", \"Line32.bmp\"},", File.ReadAllLines(Path.ChangeExtension(saved, "txt")));
        }

        [Fact]
        public void ReadConvertsOnlyKnownNamesWhoseImageIsNotInThePackage()
        {
            // The lowercase name is still converted, so names match without regard to case;
            // "Line32.bmp" is not a known name and is kept.
            Database converted = Cuix.Open(SampleWithImages("rcdata_16_zoowin", "Line32.bmp"));
            // The extra file makes RCDATA_16_ZOOWIN present in the package, so only the large
            // image name is converted.
            Database withFile = Cuix.Open(SampleWithImages("RCDATA_16_ZOOWIN", "RCDATA_32_ZOOWIN", "RCDATA_16_ZOOWIN"));

            Assert.Equal("ZWRC_ZOOWIN", Cuix.LineButton(converted).PropSmallImage);
            Assert.Equal("Line32.bmp", Cuix.LineButton(converted).PropLargeImage);
            Assert.Equal("RCDATA_16_ZOOWIN", Cuix.LineButton(withFile).PropSmallImage);
            Assert.Equal("ZWRC_ZOOWIN", Cuix.LineButton(withFile).PropLargeImage);
        }

        [Fact]
        public void DatabaseMadeWithoutTheTableKeepsTheNames()
        {
            // The false flag turns conversion off, so the read keeps the original name.
            Database db = new Database(new DatabaseSet(), false);

            Assert.Equal(FilerStatus.kOk, db.read(SampleWithImages("RCDATA_16_ZOOWIN", "RCDATA_32_ZOOWIN")));

            Assert.Equal("RCDATA_16_ZOOWIN", Cuix.LineButton(db).PropSmallImage);
        }

        [Fact]
        public void ConvertTakesThePartsTheRelationshipsListAndNeedsNoReference()
        {
            string source = DatabaseFileTests.SampleVariant(folder =>
            {
                string rels = Path.Combine(folder, "_rels", ".rels");
                // Removing the relationship line for ToolbarRoot.cui leaves that part out. The
                // convert still succeeds with a reference path that does not exist, and it gives
                // no ToolbarRoot.
                File.WriteAllLines(rels, File.ReadAllLines(rels).Where(line => !line.Contains("/ToolbarRoot.cui")));
            });
            Database db = new Database(new DatabaseSet(), true);

            Assert.Equal(FilerStatus.kOk, db.dbConvert(source, Path.Combine(Cuix.NewFolder(), "Missing.cuix"), Path.Combine(Cuix.NewFolder(), "Converted.cuix")));

            Assert.Equal("SAMPLE", db.MenuGroupName);
            Assert.Null(db.ToolbarRoot);
        }

        [Fact]
        public void ConvertFailsOnAMissingOrDamagedSource()
        {
            string folder = Cuix.NewFolder();
            string text = Path.Combine(folder, "Text.cuix");
            File.WriteAllText(text, "a menu file that is not a zip package");
            string noRelationships = DatabaseFileTests.SampleVariant(f => Directory.Delete(Path.Combine(f, "_rels"), true));
            string reference = Cuix.Copy("Partial.cuix");

            // A missing path gives kFileNotFound, plain text gives kBadCUIXFile, and a package
            // without its _rels folder gives kBadCUIFile.
            Assert.Equal(FilerStatus.kFileNotFound, new Database(new DatabaseSet(), true).dbConvert(Path.Combine(folder, "Missing.cuix"), reference, Path.Combine(folder, "A.cuix")));
            Assert.Equal(FilerStatus.kBadCUIXFile, new Database(new DatabaseSet(), true).dbConvert(text, reference, Path.Combine(folder, "B.cuix")));
            Assert.Equal(FilerStatus.kBadCUIFile, new Database(new DatabaseSet(), true).dbConvert(noRelationships, reference, Path.Combine(folder, "C.cuix")));
        }
    }
}
