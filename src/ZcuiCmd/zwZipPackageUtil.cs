/*
 * Packs the files of a directory tree into an Open Packaging Conventions (zip) package and unpacks
 * such a package into a directory, reporting success as a bool and swallowing exceptions. Compress
 * collects file paths through GetFiles and Director, then CreateZip writes each file as a
 * root-level part with a package relationship. UnCompress hands the package to
 * ExtractPackageParts, which clears the target directory and passes each part of an accepted
 * content type to ExtractPart. ExtractPart maps the part URI to a path under the target and copies
 * the bytes with CopyStream. The class keeps no instance state, and both public entry points
 * forward to static helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Globalization;

namespace ZwCuixTools
{
    public class ZwZipPackageUtil
    {
        /// <summary>
        /// Relationship types written on package-level relationships: .cui and .xml files get
        /// "CUI", and every other file gets "Image".
        /// </summary>
        private const string mPackageRelationshipType = "CUI";
        private const string mResourceRelationshipType = "Image";

        /// <summary>
        /// strTartgetPath is the directory to pack and strCompressName is the package file to
        /// write; the two arguments change places when passed on to CreateZip.
        /// </summary>
        public bool Compress(string strTartgetPath, string strCompressName)
        {
            return CreateZip(strCompressName, strTartgetPath);
        }

        public bool UnCompress(string strSource, string strTartgetPath)
        {
            // A missing package returns false before the target directory is touched, so an
            // existing target is left as it was.
            if (!File.Exists(strSource))
                return false;
            return ExtractPackageParts(strSource, strTartgetPath);
        }

        //解压
        static private bool ExtractPackageParts(string packagePath, string targetDirectory)
        {
            //WPF 文件压缩技术
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(targetDirectory);
                // The target directory is deleted recursively and recreated so the result holds
                // only extracted parts; this happens before the package is opened, so a package
                // that fails to open still leaves the target empty.
                if (dirInfo.Exists)
                    dirInfo.Delete(true);
                dirInfo.Create();

                //解压文件
                using (Package package = Package.Open(packagePath, FileMode.Open, FileAccess.Read))
                {
                    PackagePartCollection parts = package.GetParts();
                    if (parts != null)
                    {
                        Uri uriOpcToZipPart = null;
                        PackagePart oZipPart = null;
                        foreach (PackagePart packagePart in parts)
                        {
                            if (packagePart != null)
                            {
                                Uri partUri = packagePart.Uri;
                                if (partUri != null)
                                {
                                    string strContentType = packagePart.ContentType;
                                    if (!string.IsNullOrEmpty(strContentType))
                                    {
                                        // Only parts whose content type is text/xml, image/bmp or
                                        // text/plain, compared case-insensitively, are written
                                        // out; other parts are skipped without failing.
                                        if (string.Compare(strContentType, @"text/xml", true, CultureInfo.InvariantCulture) == 0
                                            || string.Compare(strContentType, @"image/bmp", true, CultureInfo.InvariantCulture) == 0
                                            || string.Compare(strContentType, @"text/plain", true, CultureInfo.InvariantCulture) == 0)
                                        {
                                            // Resolving against the root yields the part's own
                                            // URI, which GetPart looks up again. The first part
                                            // that fails to extract ends the loop with false, and
                                            // files already written stay on disk.
                                            uriOpcToZipPart = PackUriHelper.ResolvePartUri(new Uri(@"/", UriKind.Relative), partUri); ;
                                            oZipPart = package.GetPart(uriOpcToZipPart);

                                            //create the directory if it doesn't exist
                                            if (!ExtractPart(oZipPart, targetDirectory))
                                                return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //解压、提取文件
        static private bool ExtractPart(PackagePart packagePart, string targetDirectory)
        {
            if (packagePart == null)
                return false;

            try
            {
                string currentDirectory = Directory.GetCurrentDirectory();

                string tempTargetDirectory = targetDirectory;
                // A trailing backslash makes the directory act as a folder when it is used as the
                // Uri base; without it the last folder name would be replaced by the part path.
                if (!string.IsNullOrEmpty(tempTargetDirectory) && !tempTargetDirectory.EndsWith(@"\") && !tempTargetDirectory.EndsWith(@"//"))
                    tempTargetDirectory += @"\";

                // Example: part "/images/a%20b.bmp" becomes "images/a b.bmp" after trimming and
                // unescaping, and combined with "C:\out\" it gives "C:\out\images\a b.bmp".
                string strZipFileName = packagePart.Uri.ToString().TrimStart('/');
                if (strZipFileName != null && string.Empty != strZipFileName)
                    strZipFileName = Uri.UnescapeDataString(strZipFileName);
                Uri oZipFileUri = new Uri(strZipFileName, UriKind.Relative);

                // The base Uri must be absolute, so a relative target directory throws here and
                // the method returns false.
                Uri dirUri = new Uri(new Uri(tempTargetDirectory, UriKind.Absolute), oZipFileUri);

                string strBaseFullPath = Path.GetFullPath(tempTargetDirectory);
                if (!strBaseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    strBaseFullPath += Path.DirectorySeparatorChar;
                string strPartFullPath = Path.GetFullPath(dirUri.LocalPath);
                // A part whose resolved path falls outside the target directory, for example
                // through ".." segments, is not written; the false result also stops the whole
                // extraction.
                if (!strPartFullPath.StartsWith(strBaseFullPath, StringComparison.OrdinalIgnoreCase))
                    return false;

                // Subfolders taken from the part path are created first; FileMode.Create then
                // overwrites any existing file of the same name.
                Directory.CreateDirectory(Path.GetDirectoryName(strPartFullPath));

                using (FileStream targetDirPackageStream = new FileStream(strPartFullPath, FileMode.Create))
                {
                    CopyStream(packagePart.GetStream(), targetDirPackageStream);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0; the source position is not reset, so
        /// copying starts wherever the stream currently is. A null target returns without reading
        /// anything.
        /// </summary>
        static private void CopyStream(Stream source, Stream target)
        {
            if (target == null)
                return;

            const int bufSize = 0x1000;
            byte[] buf = new byte[bufSize];
            int bytesRead = 0;
            while ((bytesRead = source.Read(buf, 0, bufSize)) > 0)
                target.Write(buf, 0, bytesRead);
        }

        //打包
        static private bool CreateZip(string strZip, string Dir)
        {
            // Empty arguments, a directory that cannot be listed (GetFiles returns null) and a
            // directory with no files all return false before any file is written.
            if (string.IsNullOrEmpty(Dir) || string.IsNullOrEmpty(strZip))
                return false;
            string strDir = Dir;
            List<string> lstFiles = null;
            lstFiles = GetFiles(strDir);
            if (lstFiles == null)
                return false;
            if (lstFiles.Count == 0)
                return false;

            bool isCopy = true;
            string strMdName = strZip;

            try
            {
                // The package is first built inside the source directory under the same file name
                // as strZip, seeded with a copy of strZip; a list entry equal to that path is
                // removed so the package is not packed into itself. If the copy throws, for
                // example because strZip does not exist yet, the exception is ignored and the
                // check below falls back to writing strZip directly.
                strMdName = strDir + @"\" + Path.GetFileName(strZip);
                if (File.Exists(strMdName))
                    lstFiles.Remove(strMdName);

                FileInfo oFileInfo = new FileInfo(strZip);
                oFileInfo.CopyTo(strMdName, true);
            }
            catch
            {
            }

            if (!File.Exists(strMdName))
            {
                strMdName = strZip;
                isCopy = false;
            }

            try
            {
                // FileMode.Create replaces whatever the seeded copy held, so the package starts
                // empty.
                using (Package package = Package.Open(strMdName, FileMode.Create))
                {
                    // This part URI is computed so that a source file named [Content_Types].xml is
                    // skipped rather than clashing with the package's own content-types entry.
                    string strContentPartUri = @"/[Content_Types].xml";
                    Uri uriContentPart = new Uri(strContentPartUri, UriKind.Relative);

                    Uri uriContent = null;
                    if (uriContentPart != null)
                        uriContent = PackUriHelper.CreatePartUri(uriContentPart);

                    for (int i = 0; i < lstFiles.Count; i++)
                    {
                        string strFileName = lstFiles[i];
                        if (!string.IsNullOrEmpty(strFileName))
                        {
                            // Only the file name is used, so every file becomes a root-level part
                            // whatever its subfolder. Example: "a\x.cui" and "b\x.cui" both map to
                            // "/x.cui"; the PartExists check keeps the first in list order and
                            // skips the second.
                            string strFilePathName = Path.GetFileName(strFileName);
                            string extension = Path.GetExtension(strFileName);

                            Uri uriFilePath = null;
                            string tempFilePathName = strFilePathName;
                            if (!string.IsNullOrEmpty(tempFilePathName) && !tempFilePathName.StartsWith(@"\") && !tempFilePathName.StartsWith(@"//"))
                                tempFilePathName = @"/" + tempFilePathName;
                            Uri oFileUri = new Uri(tempFilePathName, UriKind.Relative);

                            if (oFileUri != null)
                            {
                                uriFilePath = PackUriHelper.CreatePartUri(oFileUri);

                                if (uriFilePath != null)
                                {
                                    if (uriContent != null && uriContent.Equals(uriFilePath)) continue;
                                    if (!package.PartExists(uriFilePath))
                                    {
                                        try
                                        {
                                            // Each part is stored with content type text/xml,
                                            // whatever the file extension.
                                            PackagePart packagePart = package.CreatePart(uriFilePath, @"text/xml");

                                            //add the object to the package
                                            if (packagePart == null) continue;
                                            using (FileStream fileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
                                            {
                                                CopyStream(fileStream, packagePart.GetStream());
                                            }

                                            //link the object with the package
                                            string strPackageType = mPackageRelationshipType;
                                            if (string.Compare(extension, @".cui", true, CultureInfo.InvariantCulture) == 0
                                                || string.Compare(extension, @".xml", true, CultureInfo.InvariantCulture) == 0)
                                                strPackageType = mPackageRelationshipType;
                                            else
                                                strPackageType = mResourceRelationshipType;

                                            //link the object with the package
                                            package.CreateRelationship(packagePart.Uri, TargetMode.Internal, strPackageType);
                                        }
                                        catch
                                        {
                                            // A failure while creating or filling one part returns
                                            // false at once; the using block still closes the
                                            // package.
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // After the package is closed it is copied over strZip, and the working copy in
                // the source directory is deleted.
                if (isCopy)
                {
                    FileInfo oFileInfo = new FileInfo(strMdName);
                    oFileInfo.CopyTo(strZip, true);
                    File.Delete(strMdName);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recursively appends the full paths of all files below strDir. Files whose immediate
        /// parent folder is named _rels, in any letter case, are left out because packing generates
        /// the relationships again.
        /// </summary>
        static private void Director(string strDir, List<string> lstFiles)
        {
            if (string.IsNullOrEmpty(strDir))
                return;

            DirectoryInfo di = new DirectoryInfo(strDir);
            FileSystemInfo[] fs = di.GetFileSystemInfos();
            foreach (FileSystemInfo item in fs)
            {
                if (item != null)
                {
                    if (item is DirectoryInfo)
                    {
                        Director(item.FullName, lstFiles);
                    }
                    else if (string.Compare(di.Name, @"_rels", true, CultureInfo.InvariantCulture) != 0)//包的关系由打包重新生成
                    {
                        lstFiles.Add(item.FullName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the full paths of files in strDir and, through Director, in its subfolders;
        /// files directly in strDir are added even if strDir itself is named _rels. An empty path
        /// or a listing that throws gives null, and an empty directory gives an empty list.
        /// </summary>
        static public List<string> GetFiles(string strDir)
        {
            if (string.IsNullOrEmpty(strDir))
                return null;
            List<string> lstFiles = new List<string>();
            try
            {
                DirectoryInfo di = new DirectoryInfo(strDir);
                FileSystemInfo[] fs = di.GetFileSystemInfos();
                foreach (FileSystemInfo item in fs)
                {
                    if (item != null)
                    {
                        if (item is FileInfo)
                        {
                            lstFiles.Add(item.FullName);
                        }
                        else
                        {
                            Director(item.FullName, lstFiles);
                        }
                    }
                }
            }
            catch
            {
                return null;
            }
            return lstFiles;
        }
    }
}
