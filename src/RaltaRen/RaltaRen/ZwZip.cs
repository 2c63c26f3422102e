/*
 * Packs a folder tree into a zip archive with SharpZipLib and unpacks an archive into a folder.
 * Compress checks the source folder, picks a default output path if none is given, and passes the
 * stream to _Compress, which walks the tree recursively, writing one entry per file named relative
 * to the source root. UnCompress reads entries in turn, skips any whose path resolves outside the
 * target by way of IsInsideFolder, and writes the rest, creating subfolders as needed. Both public
 * methods report failure as false instead of throwing.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace RaltaRen
{
    public class ZwZip
    {
        /// <summary> 
        /// 功能：创建压缩文件(目录) 
        /// </summary> 
        /// <param name="strTartgetPath">待压缩文件夹路径</param> 
        /// <param name="strCompressName">保存为此文件</param> 
        /// <returns>true-创建成功；false-文件夹不存在、没有指定文件夹或压缩失败</returns> 
        public bool Compress(string strTartgetPath, string strCompressName, int nCompressLevel = 9)
        { 
           if (string.IsNullOrEmpty(strTartgetPath)) 
               return false;

            if (!Directory.Exists(strTartgetPath))
               return false ;
            string zipPath = strCompressName;
            // With no output name, the archive goes beside the source folder: D:\a\b\ becomes
            // D:\a\b, whose parent gives D:\a\zcad.CUIX. The trailing backslash is cut first
            // because Directory.GetParent of a path ending in a separator returns that same
            // folder.
            if (string.IsNullOrEmpty(strCompressName))
            {
                zipPath = strTartgetPath; //遍历得到父目录
                if (strTartgetPath.EndsWith("\\"))
                    zipPath = strTartgetPath.Substring(0, strTartgetPath.Length - 1);
                zipPath = Directory.GetParent(zipPath).ToString() + "\\zcad.CUIX";
            }
 
            try 
            { 
                using (ZipOutputStream s=new ZipOutputStream(File.Create(zipPath)))///初始化文件流  
                { 
                    // The root passed on always ends in a backslash, so stripping it in _Compress
                    // leaves entry names that don't start with a separator.
                    s.SetLevel(nCompressLevel);
                    _Compress(strTartgetPath, s, strTartgetPath.EndsWith("\\") ? strTartgetPath : strTartgetPath + "\\");  
                    s.Finish(); 
                    s.Close(); 
                } 
            } 
            catch 
            {
                // Any I/O or zip error, such as a locked source file, abandons the whole archive
                // and returns false.
                return false; 
            } 
 
            return true; 
        } 
 
        //压缩的参数一次是待压缩文件路径，创建的文件流，压缩后存储的根路径      
        protected void _Compress(string source, ZipOutputStream s, string targetRootPath) 
        {
            // Only files become entries; a folder is only recursed into, so empty folders leave
            // nothing in the archive.
            string[] files = Directory.GetFileSystemEntries(source); 
            foreach (string file in files) 
            { 
                if (Directory.Exists(file))//文件夹  
                {                       
                     _Compress(file, s, targetRootPath); 
                } 
                else//文件 
                { //打开待压缩文件 
                    using (FileStream fs = File.OpenRead(file)) 
                    { 
                        byte[] buffer = new byte[4096]; 
                        // The entry name is the full path with every occurrence of the root
                        // removed; for example, D:\a\b\x\y.xml under root D:\a\b\ becomes x\y.xml.
                        ZipEntry entry = new ZipEntry(file.Replace(targetRootPath, "")); 
                        entry.DateTime = DateTime.Now;

                        s.PutNextEntry(entry); 
                        int sourceBytes; 
                        // Copies 4096 bytes at a time and stops after a read returns zero, which
                        // also issues one final zero-length write.
                        do 
                        { 
                            sourceBytes = fs.Read(buffer, 0, buffer.Length); 
                            s.Write(buffer, 0, sourceBytes); 
                        } while (sourceBytes > 0); 
                    } 
                } 
            } 
        } 

        /// <summary> 
        ///  功能：解压缩全部内容到指定文件夹 
        /// </summary> 
        /// <param name="strSource">待解压文件路径</param> 
        /// <param name="strTartgetPath">指定保存文件解压的路径</param>          
        /// <returns>true-解压成功；false-文件不存在或解压失败</returns> 
        public bool UnCompress(string strSource, string strTartgetPath) 
        {
            if (!File.Exists(strSource)) 
            { 
                return false; 
            }             try 
            {
                if (!Directory.Exists(strTartgetPath))
                { 
                    Directory.CreateDirectory(strTartgetPath); 
                }                 using (ZipInputStream s = new ZipInputStream(File.OpenRead(strSource)))//打开输入文件流 
                { 
                    ZipEntry theEntry;                     while ((theEntry = s.GetNextEntry()) != null) //解压文件
                    { 
                        // A failure on a single entry is swallowed so the remaining entries are
                        // still extracted; only errors outside this per-entry block return false.
                        try 
                        { 
                            string entryName = theEntry.Name;
                            // Entry names are percent-decoded before use; an entry with no file
                            // part, such as a folder entry, is skipped below.
                            if (entryName != null && entryName != string.Empty)
                                entryName = Uri.UnescapeDataString(entryName); // 避免中文乱码导致的异常

                               string directoryName = Path.GetDirectoryName(entryName);
                            string fileName = Path.GetFileName(entryName);
                            if (fileName != string.Empty) 
                            { 
                                string pathToCreate = strTartgetPath;
                                // An entry whose combined path leaves the target folder, such as
                                // ..\x.txt, is skipped rather than written.
                                if (!IsInsideFolder(strTartgetPath, Path.Combine(strTartgetPath, entryName)))
                                    continue;
                                if (!string.IsNullOrEmpty(directoryName))
                                {
                                    pathToCreate = pathToCreate + "\\" + directoryName;
                                    if (!Directory.Exists(pathToCreate))
                                    {
                                        Directory.CreateDirectory(pathToCreate);
                                    }
                                }                                 using (FileStream streamWriter = File.Create(pathToCreate + "\\" + fileName))
                                { 
                                    // File.Create overwrites any existing file of that name; the
                                    // data is then copied 2048 bytes at a time until a read
                                    // returns zero.
                                    int size = 2048; 
                                    byte[]COpyData = new byte[2048];                                     while (true)//COpy流中的数据到指定目录
                                    { 
                                        size = s.Read(COpyData, 0, COpyData.Length); 
                                        if (size > 0) 
                                        { 
                                            streamWriter.Write(COpyData, 0, size); 
                                        } 
                                        else 
                                        { 
                                            break; 
                                        } 
                                    } 
                                } 
                            } 
                        }
                        catch 
                        { } 
                    } 
                }             } 
            catch 
            { 
                return false; 
            } 
            return true; 
        }

        /// <summary>
        /// Both paths are made absolute and the root gets a trailing separator, so C:\out does not
        /// accept C:\out2\f.txt; the prefix compare ignores case.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

    }
}
