/*
 * Checks the zip packaging under the menu files and the handling of images set on commands.
 * Database.UnCompress and Compress handle whole packages, and ZwZip and ZwZipPackageUtil are
 * tested on hand-built archives. Other tests cover how image paths are registered in
 * DictImagePathMap, resolved by GetFullImagePath and written into a saved package. Archives are
 * built with SharpZipLib's ZipOutputStream so that entry names and contents are exact, and images
 * are real 16x16 bitmaps saved through System.Drawing. Each test works in fresh folders from
 * Cuix.NewFolder.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using RaltaRen;
using Xunit;
using ZwCuixTools;

namespace RaltaRen.Tests
{
    public class PackageTests
    {
        /// <summary>
        /// Lists only the top-level files of a folder, sorted, so sub-folders such as Images or
        /// _rels never appear in the result.
        /// </summary>
        private static string[] FileNames(string folder)
        {
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// Saves a blank 16x16 bitmap in the given format and returns its full path.
        /// </summary>
        private static string NewImage(string folder, string name, ImageFormat format)
        {
            string path = Path.Combine(folder, name);
            using (Bitmap bitmap = new Bitmap(16, 16))
            {
                bitmap.Save(path, format);
            }
            return path;
        }

        [Fact]
        public void UnpackedPackageIsPackedAgainAndReads()
        {
            string folder = Cuix.NewFolder();
            string path = Path.Combine(Cuix.NewFolder(), "Packed.cuix");

            Assert.True(Database.UnCompress(Cuix.Copy("Sample.cuix"), folder));
            Assert.Contains("MenuGroup.cui", FileNames(folder));
            // The extra image goes into a sub-folder, to show below that it is packed and found by
            // its bare name.
            NewImage(Directory.CreateDirectory(Path.Combine(folder, "Images")).FullName, "Line16.bmp", ImageFormat.Bmp);
            Assert.True(Database.Compress(folder, path));

            Database db = Cuix.Open(path);
            Assert.Equal("SAMPLE", db.MenuGroupName);
            Assert.NotNull(db.ToolbarRoot.GetToolBarByAlias("TB_DRAW"));
            // A file of a sub-folder is packed by its name; the package's own relationships are made anew.
            Assert.Contains("Line16.bmp", FileNames(db.CuixTempPath));
            Assert.DoesNotContain(".rels", FileNames(db.CuixTempPath));
        }

        [Fact]
        public void UnCompressClearsTheTargetAndFailsOnAMissingOrNonZipFile()
        {
            string folder = Cuix.NewFolder();
            // The target already holds a stale file, and unpacking removes it.
            File.WriteAllText(Path.Combine(folder, "Stale.cui"), "<Stale />");
            string text = Path.Combine(Cuix.NewFolder(), "Text.cuix");
            File.WriteAllText(text, "a menu file that is not a zip package");

            Assert.True(Database.UnCompress(Cuix.Copy("Sample.cuix"), folder));
            Assert.DoesNotContain("Stale.cui", FileNames(folder));
            // A text file with a .cuix name fails to unpack, and so does a path that does not
            // exist.
            Assert.False(Database.UnCompress(text, Cuix.NewFolder()));
            Assert.False(Database.UnCompress(text + ".missing", Cuix.NewFolder()));
        }

        [Fact]
        public void CompressFailsOnAnEmptyFolderOrAnUnreachableTarget()
        {
            string folder = Cuix.NewFolder();
            Assert.True(Database.UnCompress(Cuix.Copy("Sample.cuix"), folder));

            // An empty folder fails to pack. So does a target whose parent folder, "Missing", was
            // never created.
            Assert.False(Database.Compress(Cuix.NewFolder(), Path.Combine(Cuix.NewFolder(), "Empty.cuix")));
            Assert.False(Database.Compress(folder, Path.Combine(Cuix.NewFolder(), "Missing", "Packed.cuix")));
        }

        [Fact]
        public void ZwZipPacksAFolderWithItsSubFoldersAndUnpacksIt()
        {
            string folder = Cuix.NewFolder();
            File.WriteAllText(Path.Combine(folder, "Header.cui"), "<CustSection />");
            Directory.CreateDirectory(Path.Combine(folder, "_rels"));
            File.WriteAllText(Path.Combine(folder, "_rels", ".rels"), "<Relationships />");
            string zip = Path.Combine(Cuix.NewFolder(), "Packed.zip");
            string target = Cuix.NewFolder();

            // The code joins paths with "\"; the folder is given in that form.
            Assert.True(new ZwZip().Compress(folder + "\\", zip));
            Assert.True(new ZwZip().UnCompress(zip, target));

            // Both the top-level file and the one under _rels come back with their contents.
            Assert.Equal("<CustSection />", File.ReadAllText(Path.Combine(target, "Header.cui")));
            Assert.Equal("<Relationships />", File.ReadAllText(Path.Combine(target, "_rels", ".rels")));
        }

        [Fact]
        public void ZwZipWithoutANameWritesZcadCuixBesideTheFolderAndNeedsTheFolder()
        {
            string parent = Cuix.NewFolder();
            string folder = Path.Combine(parent, "Menu");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Header.cui"), "<CustSection />");

            // With an empty name, the package is written as zcad.CUIX in the parent of the packed
            // folder.
            Assert.True(new ZwZip().Compress(folder, ""));
            Assert.True(File.Exists(Path.Combine(parent, "zcad.CUIX")));
            Assert.False(new ZwZip().Compress(Path.Combine(parent, "Missing"), Path.Combine(parent, "Missing.zip")));
        }

        [Fact]
        public void ZwZipUnescapesEntryNamesAndKeepsEntriesInsideTheTarget()
        {
            string zip = Path.Combine(Cuix.NewFolder(), "Entries.zip");
            using (ZipOutputStream stream = new ZipOutputStream(File.Create(zip)))
            {
                // One entry name is percent-escaped, and the other climbs out of the target with
                // "..".
                foreach (string entry in new[] { "my%20icon.bmp", "../Outside.cui" })
                {
                    stream.PutNextEntry(new ZipEntry(entry));
                    stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                }
            }
            string parent = Cuix.NewFolder();
            string target = Path.Combine(parent, "Target");

            // The target folder does not exist yet. Only the unescaped "my icon.bmp" appears in
            // it, and no file lands in the parent.
            Assert.True(new ZwZip().UnCompress(zip, target));

            Assert.Equal(new[] { "my icon.bmp" }, FileNames(target));
            Assert.Empty(FileNames(parent));
        }

        [Fact]
        public void PackageUtilUnpacksOnlyTheXmlBitmapAndTextParts()
        {
            string zip = Path.Combine(Cuix.NewFolder(), "Parts.cuix");
            using (ZipOutputStream stream = new ZipOutputStream(File.Create(zip)))
            {
                // The content-types part declares cui as XML, bmp and png.
                string types = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                    + "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"cui\" ContentType=\"text/xml\" />"
                    + "<Default Extension=\"bmp\" ContentType=\"image/bmp\" />"
                    + "<Default Extension=\"png\" ContentType=\"image/png\" /></Types>";
                foreach (string[] entry in new[] { new[] { "[Content_Types].xml", types }, new[] { "Header.cui", "<CustSection />" },
                    new[] { "Line16.bmp", "bmp" }, new[] { "Line32.png", "png" } })
                {
                    stream.PutNextEntry(new ZipEntry(entry[0]));
                    byte[] bytes = Encoding.UTF8.GetBytes(entry[1]);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            string target = Cuix.NewFolder();

            Assert.True(new ZwZipPackageUtil().UnCompress(zip, target));

            // Only Header.cui and Line16.bmp come out: the png part and the content-types entry
            // itself are not written.
            Assert.Equal(new[] { "Header.cui", "Line16.bmp" }, FileNames(target));
        }

        [Fact]
        public void ImageSetOnAButtonIsRegisteredAndItsNameSaved()
        {
            Database db = Cuix.OpenSample();
            string image = NewImage(Cuix.NewFolder(), "Line16.bmp", ImageFormat.Bmp);
            string path = Path.Combine(Cuix.NewFolder(), "Saved.cuix");

            // The setter takes a full path, while the getter and the map value give just the file
            // name.
            Cuix.LineButton(db).PropSmallImage = image;

            Assert.Equal("Line16.bmp", Cuix.LineButton(db).PropSmallImage);
            Assert.Equal("Line16.bmp", db.DictImagePathMap[image]);
            Assert.Equal(FilerStatus.kOk, db.write(path));
            // Writing the package empties DictImagePathMap. The reopened package has the image and
            // returns the same name.
            Assert.Empty(db.DictImagePathMap);
            Database saved = Cuix.Open(path);
            Assert.Equal("Line16.bmp", Cuix.LineButton(saved).PropSmallImage);
            Assert.True(File.Exists(saved.GetFullImagePath("Line16.bmp")));
        }

        [Fact]
        public void ImageInThePackageIsFoundByItsNameAndKeptOnSave()
        {
            string path = DatabaseFileTests.SampleVariant(folder => NewImage(folder, "Line16.bmp", ImageFormat.Bmp));
            Database db = Cuix.Open(path);
            string saved = Path.Combine(Cuix.NewFolder(), "Saved.cuix");

            Assert.True(File.Exists(db.GetFullImagePath("Line16.bmp")));
            // Another file with the same name is given to the macro. The name is returned, but
            // nothing is registered, because the package already holds an image of that name.
            Assert.Equal("Line16.bmp", CuiAttributeHelper.setCmdImage(db.GetMenuMarco("ID_MM_LINE"),
                NewImage(Cuix.NewFolder(), "Line16.bmp", ImageFormat.Bmp)));
            Assert.Empty(db.DictImagePathMap);
            Assert.Equal(FilerStatus.kOk, db.write(saved));

            Assert.True(File.Exists(Cuix.Open(saved).GetFullImagePath("Line16.bmp")));
        }

        [Fact]
        public void ImageNamesWithoutExtensionStayAndEscapedNamesAreUnescaped()
        {
            string path = DatabaseFileTests.SampleVariant(folder => NewImage(folder, "my icon.bmp", ImageFormat.Bmp));
            Database db = Cuix.Open(path);

            // A name without an extension comes back unchanged from both lookups. An escaped name
            // is unescaped and found in the package, while a name with a path is returned as it
            // is.
            Assert.Equal("RCDATA_16_LINE", db.GetFullImagePath("RCDATA_16_LINE"));
            Assert.Equal("RCDATA_16_LINE", db.GetURIImageFileName("RCDATA_16_LINE"));
            Assert.Equal("my icon.bmp", db.GetURIImageFileName("my%20icon.bmp"));
            Assert.True(File.Exists(db.GetFullImagePath("my%20icon.bmp")));
            Assert.Equal("/images/my%20icon.bmp", db.GetURIImageFileName("/images/my%20icon.bmp"));
        }

        [Fact]
        public void SetCmdImageTakesOnlyBitmapPngOrIconFilesThatExistAndOnePathPerName()
        {
            Database db = Cuix.OpenSample();
            MenuMacro macro = db.GetMenuMarco("ID_MM_LINE");
            string folder = Cuix.NewFolder();
            string first = NewImage(folder, "Line16.bmp", ImageFormat.Bmp);

            // A jpg and a missing bmp are both refused with null, and a name without an extension
            // passes through unchanged.
            Assert.Null(CuiAttributeHelper.setCmdImage(macro, NewImage(folder, "Line16.jpg", ImageFormat.Jpeg)));
            Assert.Null(CuiAttributeHelper.setCmdImage(macro, Path.Combine(folder, "Missing.bmp")));
            Assert.Equal("RCDATA_16_LINE", CuiAttributeHelper.setCmdImage(macro, "RCDATA_16_LINE"));
            Assert.Equal("Line16.bmp", CuiAttributeHelper.setCmdImage(macro, first));
            // A second Line16.bmp from another folder still returns the name, but the map keeps
            // only the first path.
            Assert.Equal("Line16.bmp", CuiAttributeHelper.setCmdImage(macro, NewImage(Cuix.NewFolder(), "Line16.bmp", ImageFormat.Bmp)));

            Assert.Equal(new[] { first }, db.DictImagePathMap.Keys.ToArray());
        }

        [Fact]
        public void ImageThatIsNoLongerThereOrNoImageFailsTheWrite()
        {
            string folder = Cuix.NewFolder();
            Database gone = Cuix.OpenSample();
            string image = NewImage(folder, "Gone.bmp", ImageFormat.Bmp);
            Cuix.LineButton(gone).PropSmallImage = image;
            // The registered image is deleted before saving, and the other database gets a .bmp
            // file that holds text.
            File.Delete(image);
            Database fake = Cuix.OpenSample();
            string text = Path.Combine(folder, "Fake.bmp");
            File.WriteAllText(text, "not an image");
            Cuix.LineButton(fake).PropSmallImage = text;

            // Both writes fail with kCreateCUIXFail.
            Assert.Equal(FilerStatus.kCreateCUIXFail, gone.write(Path.Combine(folder, "Gone.cuix")));
            Assert.Equal(FilerStatus.kCreateCUIXFail, fake.write(Path.Combine(folder, "Fake.cuix")));
        }
    }
}
