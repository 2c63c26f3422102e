/*
 * Keeps one customization package in memory as a set of named root objects, a relationship catalog
 * and a menu package part, and moves it between a zipped .cuix file and a temporary directory
 * belonging to this instance. read and dbConvert unzip into that directory and build the catalog.
 * They then create each root part from the file name of its catalog target and let it parse its
 * XML through a CuiReadFiler and the shared ConvertContext. write reverses this: it serializes
 * each root in the dictionary, the catalog and the package part into the same directory, then zips
 * it. The dictionary of named roots is the state that the typed root getters, the lookup API and
 * write all read. Other methods merge ribbon tabs, menu-bar pop menus and toolbars from another
 * Database into this database's workspaces and remove them again by menu group name, while the
 * image helpers resolve image names against the temporary directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZwXML;
using ICSharpCode.SharpZipLib.Zip;
using ZwCuixTools;

namespace RaltaRen
{
    /// <summary>
    /// IDisposable is implemented only to drop references. Dispose does not delete or close any
    /// file, so the temporary directory stays on disk after disposal.
    /// </summary>
    public class Database : IDisposable
    {
        /// <summary>
        /// Relationship catalog listing the package parts. The file name of each entry's Target,
        /// without its extension, selects the root type that createObjectByName builds, and write
        /// saves the catalog back as _rels\.rels.
        /// </summary>
        protected Catalog mCatalog;
        /// <summary>
        /// Root objects keyed by part name, such as "RibbonRoot" or "Header". The field is null
        /// until first needed. Go through NamedCuiObjectDictionary so the key comparer is
        /// case-insensitive; only the indexer, Dispose and clone touch the field directly.
        /// </summary>
        protected Dictionary<string, CuiObject> mDictCUIRoot;
        /// <summary>
        /// Contents of Menu_Package_Info.xml. The part is optional on read, and write saves it only
        /// when this is non-null.
        /// </summary>
        protected MenuPackageParts mMenuPackageParts;
        /// <summary>
        /// Temporary directory the package is extracted into and zipped from. Catalog targets are
        /// appended to it with no separator, while the fixed part names below are appended with a
        /// leading backslash.
        /// </summary>
        protected string mStrPath = string.Empty;
        protected string mStrFileName = string.Empty;
        /// <summary>
        /// Database set this one belongs to. It is used to find sibling databases by menu group
        /// name and to tell whether a ribbon tab comes from the set's FirstDatabase.
        /// </summary>
        protected IDatabaseSet mDbSetCtx;
        protected bool mModified;
        /// <summary>
        /// Maps a source image file path (key) to the image's name inside the package (value).
        /// write copies each entry into the temporary directory and then clears the map;
        /// getImageSouce searches it by value.
        /// </summary>
        protected Dictionary<string, string> mDictImagePathMap;
        /// <summary>
        /// Conversion context passed to every part's read call. dbConvert also loads reference data
        /// into it and exports its mDictConvertData to a text file.
        /// </summary>
        protected ConvertContext mCtx;
        protected Version mMainVersion;
        /// <summary>
        /// Backing flag for PartialCuiMerged; nothing in this class changes it.
        /// </summary>
        protected bool mbPartialCuiMerged;


        /// <summary>
        /// cuimgr becomes the set context. A ConvertContext is always created, and bInitConvertCtx
        /// only decides whether Init runs on it, so a caller passing false must initialize the
        /// context itself.
        /// </summary>
        public Database(IDatabaseSet cuimgr = null,bool bInitConvertCtx=true)
        {
            mDbSetCtx = cuimgr;
            mCtx = new ConvertContext();
            if (bInitConvertCtx)
            {
                mCtx.Init();
            }
        }
        /// <summary>
        /// Creates the root dictionary on first use with an OrdinalIgnoreCase comparer, so
        /// "ribbonroot" and "RibbonRoot" name the same entry. buildDefaultData sets the field to
        /// null, after which the next access here starts a fresh, empty dictionary.
        /// </summary>
        protected Dictionary<string, CuiObject> NamedCuiObjectDictionary
        {
            get
            {
                if (mDictCUIRoot == null)
                {
                    mDictCUIRoot = new Dictionary<string, CuiObject>(StringComparer.OrdinalIgnoreCase);
                }
                return mDictCUIRoot;
            }
        }
       

        /// <summary>
        /// Readable by anyone, but only the same assembly can reassign it. The merge code reads it
        /// to resolve menu groups to databases.
        /// </summary>
        public IDatabaseSet DatabaseSetContext

        {

            get
            {
                return mDbSetCtx;
            }
            internal set
            {
                mDbSetCtx = value;
            }
        }

        /// <summary>
        /// Path of the .cuix file last read or written. read sets it before parsing any part, and
        /// write sets it only after a successful zip.
        /// </summary>
        public string CuixFilePathName
        {
            get
            {
                return mStrFileName;
            }
            set
            {
                mStrFileName = value;
            }
        }

        /// <summary>
        /// Same value as UnCompressPath. It stays empty until read, dbConvert or write picks a
        /// temporary directory.
        /// </summary>
        public string CuixTempPath
        {
            get
            {
                return mStrPath;
            }
        }

        public string UnCompressPath
        {
            get
            {
                return mStrPath;
            }
        }

        /// <summary>
        /// Successful read and write both clear it; nothing in this class sets it to true.
        /// </summary>
        public bool Modified
        {
            get
            {
                return mModified;
            }
        set
            {
                mModified = value;
            }
    }

        public Version MainVersion
        {
            get
            {
                return mMainVersion;
            }
            set
            {
                mMainVersion = value;
            }
        }
        /// <summary>
        /// Creates the map on first access. write reads the field directly instead and skips image
        /// copying while it is still null.
        /// </summary>
        public Dictionary<string, string> DictImagePathMap
        {
            get
            {
                if (mDictImagePathMap == null)
                {
                    mDictImagePathMap = new Dictionary<string, string>();
                }
                return mDictImagePathMap;
            }
        }
        

 


        /// <summary>
        /// The same context instance is used by read, dbConvert and every part read.
        /// </summary>
        public ConvertContext ConvertContext
        {
            get
            {
                return mCtx;
            }
        }

        public void addImageFile(string filePath)
        {

        }
        public void removeImageFile(string filePath)
        {

        }
        public bool imageFileExist(string filePath)
        {
            return false;
        }
        /// <summary>
        /// Builds an empty package in memory. It discards any loaded roots, creates a default
        /// catalog and menu package part if none exist, then creates one root object for each
        /// catalog relationship, named after the target's file name. Only the Header and
        /// WorkspaceRoot roots get init here; the others stay as constructed. It returns false on
        /// every path.
        /// </summary>
        public bool buildDefaultData()
        {
            // Clearing and nulling the field makes the NamedCuiObjectDictionary accesses below
            // start from a new, empty dictionary.
            if (mDictCUIRoot != null)
            {
                mDictCUIRoot.Clear();
                mDictCUIRoot = null;
            }
            // An existing catalog is kept, so the roots created below follow whatever
            // relationships it already lists.
            if (mCatalog == null)
            {
                Catalog catalog = new Catalog(this);
                catalog.init();
                mCatalog = catalog;
            }
            if (mMenuPackageParts == null)
            {
                MenuPackageParts pkgParts = new MenuPackageParts(this);
                pkgParts.init();
                mMenuPackageParts = pkgParts;
            }
            foreach (CuiObject obj in mCatalog.Relationships)
            {
                if (obj != null)
                {
                    // Every catalog entry is used as a Relationship. A target whose file name is
                    // RibbonRoot.cui, for example, gives the root name "RibbonRoot".
                    Relationship relaObj = obj as Relationship;
                    CuiObject cuiObj = null;
                    string strTarget = relaObj.Target;
                    string strCuiName = Path.GetFileNameWithoutExtension(strTarget);
                    // The dictionary was just emptied, so this only skips later catalog entries
                    // that resolve to a name already created, ignoring case; the first one wins.
                    if (!NamedCuiObjectDictionary.ContainsKey(strCuiName))
                    {
                        cuiObj = createObjectByName(strCuiName);
                        if (cuiObj != null)
                        {
                            // These casts cannot give null, because createObjectByName maps
                            // "Header" to CustSection and "WorkspaceRoot" to WorkspaceRoot.
                            if (strCuiName == "Header")
                            {
                                CustSection section = cuiObj as CustSection;
                                section.init();
                            }
                            else if (strCuiName == "WorkspaceRoot")
                            {
                                WorkspaceRoot rootWs = cuiObj as WorkspaceRoot;
                                rootWs.init();
                            }
                            NamedCuiObjectDictionary.Add(strCuiName, cuiObj);
                        }
                        
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Registers a root object under a name. It returns false and leaves the dictionary
        /// unchanged for a null or empty name, for a name already present in any letter case, or
        /// for a null object. It returns true only when the entry is added.
        /// </summary>
        public bool appendObj(string strCuiName,CuiObject cuiObj)
        {
            if (string.IsNullOrEmpty(strCuiName))
            {
                return false;
            }
            if (NamedCuiObjectDictionary.ContainsKey(strCuiName))
            {
                return false;
            }
            if (cuiObj == null)
            {
                return false;
            }
            NamedCuiObjectDictionary.Add(strCuiName, cuiObj);
            return true;
        }
        #region IDisposable Members
        /// <summary>
        /// Releases the catalog, the roots and the package part and blanks both paths. The
        /// conversion context, the image map, Modified and MainVersion are left as they are.
        /// </summary>
        public void Dispose()
        {
            mCatalog = null;
            if (mDictCUIRoot != null)
            {
                mDictCUIRoot.Clear();
            }
            mDictCUIRoot = null;
            mMenuPackageParts = null;
            mStrPath = null;
            mStrFileName = null;
            GC.SuppressFinalize(this);
        }

        #endregion


        /// <summary>
        /// Looks up a root by name without creating the dictionary. It returns null for a null or
        /// empty name, before any root exists, or when the name is absent. Once built, the
        /// dictionary matches keys case-insensitively.
        /// </summary>
        public CuiObject this[string objName]
        {
            get
            {
                if (string.IsNullOrEmpty(objName))
                {
                    return null;
                }
                if (mDictCUIRoot == null)
                {
                    return null;
                }
                if (mDictCUIRoot.ContainsKey(objName))
                {
                    return mDictCUIRoot[objName];
                }
                return null;

            }
        }

        /// <summary>
        /// Factory from part name to root type. The switch is case-sensitive, so "ribbonroot" gives
        /// null even though the dictionary ignores case. Unknown names also give null, which makes
        /// read, dbConvert and buildDefaultData skip those catalog entries. "Header" maps to
        /// CustSection, and "Menu_Package_Info" maps to MenuPackageParts, so a catalog entry for
        /// the package file also becomes a root in the dictionary.
        /// </summary>
        protected CuiObject createObjectByName(string strObjName)
        {
            if (string.IsNullOrEmpty(strObjName))
            {
                return null;
            }
            CuiObject cuiObj = null;
            switch (strObjName)
            {
                case "AcceleratorRoot":
                    cuiObj = new AcceleratorRoot(this);
                    break;
                case "DigitizerButtonRoot":
                    cuiObj = new DigitizerButtonRoot(this);
                    break;
                case "DoubleClickRoot":
                    cuiObj = new DoubleClickRoot(this);
                    break;
                case "Header":
                    cuiObj = new CustSection(this);
                    break;
                case "ImageMenuRoot":
                    cuiObj = new ImageMenuRoot(this);
                    break;
                case "MenuGroup":
                    cuiObj = new MenuGroup(this);
                    break;
                case "MouseButtonRoot":
                    cuiObj = new MouseButtonRoot(this);
                    break;
                case "OverrideRoot":
                    cuiObj = new OverrideRoot(this);
                    break;
                case "PopMenuRoot":
                    cuiObj = new PopMenuRoot(this);
                    break;
                case "PopMenuRoot_Documentless":
                    cuiObj = new PopMenuRoot_Documentless(this);
                    break;
                case "QuickAccessToolbarRoot":
                    cuiObj = new QuickAccessToolbarRoot(this);
                    break;
                case "QuickPropertiesRoot":
                    cuiObj = new QuickPropertiesRoot(this);
                    break;
                case "RibbonRoot":
                    cuiObj = new RibbonRoot(this);
                    break;
                case "RolloverTooltipRoot":
                    cuiObj = new RolloverTooltipRoot(this);
                    break;
                case "ScreenMenuRoot":
                    cuiObj = new ScreenMenuRoot(this);
                    break;
                case "TabletMenuRoot":
                    cuiObj = new TabletMenuRoot(this);
                    break;
                case "ToolbarRoot":
                    cuiObj = new ToolbarRoot(this);
                    break;
                case "WorkspaceRoot":
                    cuiObj = new WorkspaceRoot(this);
                    break;
                case "Menu_Package_Info":
                    cuiObj = new MenuPackageParts(this);
                    break;             
                case "LSPFiles":
                    cuiObj = new LSPFiles(this);
                    break;
            }
            return cuiObj;
        }

        /// <summary>
        /// Returns a read filer over a parsed XML file. It returns null when the file does not
        /// exist or loadXmlFile reports any state other than kNoState, which read and the package
        /// step treat as a part that is not there.
        /// </summary>
        public static CuiReadFiler CreateDocReadFiler(string strXMLFilePathName)
        {
            if (!File.Exists(strXMLFilePathName))
            {
                return null;
            }
            Document doc = new Document();
            DocState docState = doc.loadXmlFile(strXMLFilePathName);
            if (docState != DocState.kNoState)
            {
                return null;
            }
            CuiReadFiler docFiler = new CuiReadFiler(doc);
            return docFiler;
        }

        public CuiWriteFiler CreateDocWriteFiler(string strXMLFilePathName)
        {
            return null;
        }
        


        /// <summary>
        /// Loads a .cuix file: it unzips into a new temporary directory, drops catalog entries
        /// whose files are missing, parses each recognized part and then the optional menu package.
        /// It returns kFileNotFound before changing anything, kBadCUIXFile when unzipping fails or
        /// throws, or the first non-kOk status from a part. A failure partway leaves mStrPath,
        /// mStrFileName and the parts already read in place, and Modified unchanged.
        /// </summary>
        public FilerStatus read(string strCuixFilePathName, bool bConvertFromAcad = true)
        {
            FilerStatus status = FilerStatus.kOk;
            if (!File.Exists(strCuixFilePathName))
            {
                return FilerStatus.kFileNotFound;
            }
            string strCuixFileName = Path.GetFileName(strCuixFilePathName);
             // Each call picks a new directory with a random suffix, for example Menu.cuix gives
             // <temp>\Menu_XXXXX, even when the same file is read again.
             mStrPath = GetTempPath(strCuixFileName); //path of temp directory;
            
            #region 解压缩to temp directory
            try
            {
                if (!Database.UnCompress(strCuixFilePathName, mStrPath))
                {
                    return FilerStatus.kBadCUIXFile;
                }
            }
            catch
            {
                return FilerStatus.kBadCUIXFile;
            }
            #endregion
            #region init temp parameter

            mStrFileName = strCuixFilePathName;
            if (bConvertFromAcad&& mCtx == null)
            {
                mCtx = new ConvertContext();
                mCtx.Init();
            }

            #endregion
            #region 由路径Catalog.xml初始化 Database 对象
            // An already loaded catalog is reused. A second read on the same instance keeps the
            // first catalog, skips the pruning below, and looks up that catalog's targets in the
            // new directory.
            if (mCatalog == null)
            {
                Catalog catalog = new Catalog(this);
                catalog.init();


                // Entries with missing files are collected first and removed after the loop, so
                // the catalog is not changed while it is being enumerated.
                List<CuiObject> listNeedRemove = new List<CuiObject>();
                foreach (CuiObject obj in catalog)
                {
                    if (obj != null)
                    {
                        Relationship relaObj = obj as Relationship;
                        string strTarget = relaObj.Target;
                        // The target is appended to the directory without a separator, so it must
                        // carry its own leading separator to resolve inside mStrPath.
                        string strFullPath = mStrPath + strTarget;
                        if (!File.Exists(strFullPath))
                        {
                            listNeedRemove.Add(obj);
                        }
                    }
                }

                for (int i = 0; i < listNeedRemove.Count; i++)
                {
                    CuiObject obj = listNeedRemove[i];
                    if (obj != null)
                    {
                        catalog.removeCuiObject(obj);
                    }
                }
                mCatalog = catalog;
            }
            #endregion

            #region 初始化 Cui对象名字 字典对象
            foreach (CuiObject obj in mCatalog)
            {
                if (obj != null)
                {
                    Relationship relaObj = obj as Relationship;
                    string strTarget = relaObj.Target;
                    string strCuiName = Path.GetFileNameWithoutExtension(strTarget);
                    // Entries with a name createObjectByName doesn't know, or whose XML is missing
                    // or fails to load, are skipped silently. Only a part whose read returns a
                    // status other than kOk stops the load.
                    CuiObject cuiObj = createObjectByName(strCuiName);
                    if (cuiObj != null)
                    {
                        string strFullPath = mStrPath + strTarget;
                        CuiReadFiler docFiler = Database.CreateDocReadFiler(strFullPath);
                        if (docFiler != null)
                        {
                            // The same mCtx instance is passed to every part, so the parts are
                            // read one after another against one shared context, in catalog order.
                            status = cuiObj.read(docFiler, mCtx);
                            if (status != FilerStatus.kOk)
                            {
                                return status;
                            }
                            // When two entries resolve to the same name ignoring case, both are
                            // parsed but only the first object is kept.
                            if (!NamedCuiObjectDictionary.ContainsKey(strCuiName))
                            {
                                NamedCuiObjectDictionary.Add(strCuiName, cuiObj);
                            }
                        }
                    }
                }
            }
            #endregion
            // The package part has a fixed name and is optional. A missing or unreadable file
            // leaves mMenuPackageParts as it was before this call.
            string strMenuPackage = mStrPath + "\\Menu_Package_Info.xml";
            CuiReadFiler pkgDocFiler = Database.CreateDocReadFiler(strMenuPackage);
            if (pkgDocFiler != null)
            {
                mMenuPackageParts = new MenuPackageParts(this);
                status = mMenuPackageParts.read(pkgDocFiler, mCtx);
                if (status != FilerStatus.kOk)
                {
                    return status;
                }
            }

            // Reached only when every part that was read returned kOk.
            Modified = false;
            return status;
        }

        /// <summary>
        /// Serializes the in-memory package into the temporary directory and zips that directory to
        /// strCuixFileName. Apart from the _rels folder, nothing is deleted from the directory, so
        /// files extracted by an earlier read are still there when Compress runs. Any exception
        /// before zipping returns kCreateCUIXFail, as does a Compress that fails or throws. A
        /// non-kOk status from the package part is returned unchanged, and nothing is zipped in
        /// that case.
        /// </summary>
        public FilerStatus write(string strCuixFileName)
        {
            if (string.IsNullOrEmpty(strCuixFileName))
            {
                return FilerStatus.kCreateCUIXFail;
            }
            string strSourcePath;
            // A database built in memory has no directory yet. One is derived from the target file
            // name the same way read does it, for example Out.cuix gives <temp>\Out_XXXXX.
            if (string.IsNullOrEmpty(mStrPath))
            {
                string fileName = Path.GetFileName(strCuixFileName);
                if (string.IsNullOrEmpty(fileName))
                {
                    return FilerStatus.kCreateCUIXFail;
                } 
               
                mStrPath = GetTempPath(fileName); //path of temp directory;
                if (string.IsNullOrEmpty(mStrPath))
                {
                    return FilerStatus.kCreateCUIXFail;
                }
            }
            strSourcePath = mStrPath;
            #region 生成xml文件;
            try
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(strSourcePath);
                    if (!dirInfo.Exists)
                    {
                        dirInfo.Create();
                    }
                    // Each root is saved as <directory>\<key>.cui, so the dictionary key, not the
                    // catalog target, decides the file name. Entries with a null value are
                    // skipped.
                    foreach (KeyValuePair<string, CuiObject> kvp in NamedCuiObjectDictionary)
                    {
                        if (kvp.Key != null && kvp.Value != null)
                        {
                            // Part documents are created with a null encoding argument, while the
                            // catalog and package documents pass "utf-8".
                            Document doc = new Document("1.0", null);
                            CuiWriteFiler docFiler = new CuiWriteFiler(doc);
                            kvp.Value.write(docFiler);
                            doc.saveXmlFile(strSourcePath + "\\" + kvp.Key+".cui");
                        }

                    }
                    if (mCatalog != null)
                    {
                        Document doc = new Document("1.0", "utf-8");
                        CuiWriteFiler docFiler = new CuiWriteFiler(doc);
                        mCatalog.write(docFiler);
                        // The _rels folder is deleted recursively and recreated, so the freshly
                        // written .rels file is the only thing left in it.
                        DirectoryInfo dirInfo1 = new DirectoryInfo(strSourcePath + "\\_rels");
                        if(dirInfo1.Exists)
                        {
                            dirInfo1.Delete(true);
                        }
                        dirInfo1.Create();
                        doc.saveXmlFile(strSourcePath + "\\_rels\\.rels");
                    }

                    // Only the package part reports a status here; the root and catalog writes are
                    // not checked for one.
                    FilerStatus status = FilerStatus.kOk;
                    if (mMenuPackageParts != null)
                    {
                        string strFullPath = strSourcePath + "\\Menu_Package_Info.xml";
                        Document docPkg = new Document("1.0", "utf-8");
                        CuiWriteFiler docFiler = new CuiWriteFiler(docPkg);
                        status = mMenuPackageParts.write(docFiler);
                        if (status != FilerStatus.kOk)
                        {
                            return status;
                        }
                        docPkg.saveXmlFile(strFullPath);
                    }
                    //copy image file to temp path
                    if (mDictImagePathMap != null)
                    {
                        // Copies each remembered source image to its package name under the
                        // directory. An existing target is left alone, so an image that read
                        // already extracted is not overwritten. Only BMP, PNG and ICO sources are
                        // saved, each in its own format; other formats are decoded but nothing is
                        // written. A source that cannot be opened or decoded makes the whole write
                        // return kCreateCUIXFail and leaves the map uncleared.
                        foreach (KeyValuePair<string, string> kvp in mDictImagePathMap)
                        {
                            if (kvp.Key != null && kvp.Value != null)
                            {
                                string strTargetImagePath = Path.Combine(strSourcePath, kvp.Value);
                                if (!File.Exists(strTargetImagePath))
                                {
                                    // The stream is opened outside the inner try, so an open
                                    // failure falls through to the outer catch rather than the
                                    // inner one.
                                    FileStream fs = new FileStream(kvp.Key, FileMode.Open, FileAccess.Read);

                                    try
                                    {

                                        Bitmap bmpFile = (Bitmap)Bitmap.FromStream(fs);
                                        // RawFormat reflects the encoded format of the source
                                        // file, so each image is saved back in the format it was
                                        // read in.
                                        if (bmpFile.RawFormat.Equals(ImageFormat.Bmp))
                                        {
                                            bmpFile.Save(strTargetImagePath, ImageFormat.Bmp);
                                        }
                                        else if (bmpFile.RawFormat.Equals(ImageFormat.Png))
                                        {
                                            bmpFile.Save(strTargetImagePath, ImageFormat.Png);
                                        }
                                        else if (bmpFile.RawFormat.Equals(ImageFormat.Icon))
                                        {
                                            bmpFile.Save(strTargetImagePath, ImageFormat.Icon);
                                        }
                                        fs.Close();

                                    }
                                    catch 
                                    {
                                        fs.Close();
                                        return FilerStatus.kCreateCUIXFail;
                                    }
                                }
                                
                            }
                        }
                        // Clearing the map means a later write does not copy these images again.
                        // The copies already placed in the directory are still zipped each time.
                        mDictImagePathMap.Clear();
                    }
                    
                }
                catch
                {
                    return FilerStatus.kCreateCUIXFail;
                }
            #endregion
            #region 生成 cui 文件;
            try
            {
                // Compress zips the whole directory, so every file written above and any file left
                // from an earlier extraction end up in the archive.
                if (!Database.Compress(strSourcePath, strCuixFileName))
                {
                    return FilerStatus.kCreateCUIXFail;
                }
            }
            catch
            {
                return FilerStatus.kCreateCUIXFail;
            }
            #endregion
            // Only a successful zip clears Modified and makes the target the current file path.
            Modified = false;
            CuixFilePathName = strCuixFileName;

            return FilerStatus.kOk;
        }

        /// <summary>
        /// Returns the folder of mStrFileName with \CuiCache appended, for example C:\cfg\Main.cuix
        /// gives C:\cfg\CuiCache, or an empty string when no file name is set. The name must
        /// contain a backslash: without one, LastIndexOf returns -1 and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string GetTempPath()
        {
            string strTempPath = string.Empty;
            if (!string.IsNullOrEmpty(mStrFileName))
            {
                int iDot = mStrFileName.LastIndexOf("\\");
                strTempPath = mStrFileName.Substring(0, iDot);
                strTempPath += "\\CuiCache";
                
            }
            return strTempPath;
        }

        /// <summary>
        /// Builds &lt;system temp&gt;\&lt;name without extension&gt;_&lt;five hex digits&gt;.
        /// Path.GetTempPath already ends with a separator, so plain concatenation is enough. If
        /// anything in the random step throws, both the suffix and its underscore are left out, and
        /// the directory is just the bare name.
        /// </summary>
        private string GetTempPath(string strCuiName)
        {
            string strTempDir = string.Empty;
            try
            {
                Int64 seed = DateTime.Now.Ticks;
                // The seed ORs the low and high 32 bits of the current tick count. Next(16^5 - 1)
                // gives 0 to 1048574, which "X5" prints as five upper-case hex digits with leading
                // zeros, for example 703710 gives ABCDE.
                Random ranObj = new Random((Int32)(seed & 0xffffffffL) | (Int32)(seed >> 32));
                int maxValue = (int)(Math.Pow(16, 5) - 1);
                strTempDir = ranObj.Next(maxValue).ToString("X" + 5);
            }
            catch { }

            string strFileName = Path.GetFileNameWithoutExtension(strCuiName);
            if (!string.IsNullOrEmpty(strTempDir))
            {
                strFileName += "_" + strTempDir;
            }
            string strTempPath = Path.GetTempPath() + strFileName;
            return strTempPath;
        }
        /// <summary>
        /// Deletes the files directly inside strPath, so an extraction does not mix with old files
        /// there; subfolders and their contents are kept. It returns false when the directory is
        /// missing or any deletion throws, and true otherwise. Files deleted before a failure stay
        /// deleted.
        /// </summary>
        private static bool ClearFiles(string strPath)
        {
            bool bResult = false;
            if (!Directory.Exists(strPath))
            {
                return bResult;
            }

            try
            {
                if (Directory.GetFiles(strPath) != null)
                {
                    foreach (string fileName in Directory.GetFiles(strPath))
                    {
                        File.Delete(fileName);
                    }
                }
                bResult = true;
            }
            catch
            {
                return false;
            }

            return bResult;
        }
        public static bool Compress(string strTartgetPath, string strTargetFile)
        {
            ZwCuixTools.ZwZipPackageUtil zipper = new ZwCuixTools.ZwZipPackageUtil();
            
            bool bResult = zipper.Compress(strTartgetPath, strTargetFile);
            return bResult;
        }
        /// <summary>
        /// Extracts in up to two attempts. The first uses ZwZip. If that returns false or throws,
        /// the directory's top-level files are cleared again and ZwZipPackageUtil tries. The method
        /// returns true straight after a successful first attempt, otherwise the second attempt's
        /// result, or false if that attempt throws. ClearFiles results are ignored, so a target
        /// directory that doesn't exist yet is not an error.
        /// </summary>
        public static bool UnCompress(string strSource, string strTartgetPath)
        {
            bool bResult = false;
            bool bStage1 = false;
            try
            {
                ZwZip zwzip = new ZwZip();
                ClearFiles(strTartgetPath);
                bResult = zwzip.UnCompress(strSource, strTartgetPath);
                if (bResult)
                {
                    bStage1 = true;
                }
            }
            catch
            {
                bStage1 = false;
            }
            if (!bStage1)
            {
                try
                {
                    ZwCuixTools.ZwZipPackageUtil zipper = new ZwCuixTools.ZwZipPackageUtil();
                    ClearFiles(strTartgetPath);
                    bResult = zipper.UnCompress(strSource, strTartgetPath);
                }
                catch
                {
                    return false;
                }
            }
            return bResult;
        }


        /// <summary>
        /// Converts a .cuix in one pass. It unzips into a new temporary directory, reads the
        /// catalog directly from _rels\.rels and loads the file named by strConvertRefPathName into
        /// the conversion context. It then parses every catalog entry of Type "CUI" with a known
        /// name and the optional package part, writes the result to strSavePath, and finally
        /// exports the context's image data to a text file beside it. It returns the first non-kOk
        /// status, and the text file is written only after write succeeds.
        /// </summary>
        public FilerStatus dbConvert(string strCuixFilePathName, string strConvertRefPathName,string strSavePath)
        {
            FilerStatus status = FilerStatus.kOk;
            int cuiIndex;
            string strSaveTxtPath;
            if (!File.Exists(strCuixFilePathName))
            {
                return FilerStatus.kFileNotFound;
            }
            string strCuixFileName = Path.GetFileName(strCuixFilePathName);
            mStrPath = GetTempPath(strCuixFileName); //path of temp directory;

            #region 解压缩to temp directory
            try
            {
                if (!Database.UnCompress(strCuixFilePathName, mStrPath))
                {
                    return FilerStatus.kBadCUIXFile;
                }
            }
            catch
            {
                return FilerStatus.kBadCUIXFile;
            }
            #endregion

            #region init temp parameter

            mStrFileName = strCuixFilePathName;

            
            

            Document docRels = new Document();
            string strRelsPath = mStrPath + "\\_rels\\.rels";
            // Any load state other than kNoState means the catalog XML could not be read. That is
            // reported as kBadCUIFile, not the kBadCUIXFile used for unzip failures.
            DocState ds = docRels.loadXmlFile(strRelsPath);
            if(ds != DocState.kNoState)
            {
                return FilerStatus.kBadCUIFile;
            }
            CuiReadFiler rds = new CuiReadFiler(docRels);
            if (mCtx == null)
            {
                mCtx = new ConvertContext();
                mCtx.Init();
            }
            // The reference data must be loaded before any part is read, because the parts read
            // through this same context.
            mCtx.LoadZWCADMenuGroup(strConvertRefPathName);
            // Unlike read, this always replaces the catalog and does not remove entries whose
            // target file is missing.
            mCatalog = new Catalog(this);
            status = mCatalog.read(rds,mCtx);
            if(status != FilerStatus.kOk)
            {
                return status;
            }
            foreach (CuiObject obj in mCatalog)
            {
                if (obj != null)
                {
                    // Only entries whose Type attribute is exactly "CUI" are parsed. Other
                    // relationship types stay in the catalog and are written back by write, but
                    // get no root object.
                    if ("CUI" == obj.getAttributeValue("Type"))    
                    {
                        string strTarget = obj.getAttributeValue("Target");
                        string strCuiName = Path.GetFileNameWithoutExtension(strTarget);
                        CuiObject cuiObj = createObjectByName(strCuiName);
                        if (cuiObj != null)
                        {
                            string strFullPath = mStrPath + strTarget;
                            CuiReadFiler docFiler = Database.CreateDocReadFiler(strFullPath);
                            status = cuiObj.read(docFiler, mCtx);
                            if (status != FilerStatus.kOk)
                            {
                                return status;
                            }
                            // The dictionary must not already hold this name: Add throws
                            // ArgumentException on a duplicate, ignoring case. dbConvert therefore
                            // expects a database with no roots loaded and a catalog with no two
                            // CUI entries of the same name.
                            NamedCuiObjectDictionary.Add(strCuiName, cuiObj);
                        }    
                    }
                }
            }
           


            #endregion

            string strMenuPackage = mStrPath+ "\\Menu_Package_Info.xml";
            CuiReadFiler pkgDocFiler = Database.CreateDocReadFiler(strMenuPackage);
            if (pkgDocFiler != null)
            {
                mMenuPackageParts = new MenuPackageParts(this);
                status = mMenuPackageParts.read(pkgDocFiler, mCtx);
                if (status != FilerStatus.kOk)
                {
                    return status;
                }
            }


            #region 存储方量转换cui数据
            // write reuses mStrPath from the unzip above, so the converted parts overwrite the
            // extracted ones before the new archive is made.
            status = write(strSavePath);
            if (status != FilerStatus.kOk)
            {
                return status;
            }
            #endregion
            #region 存储应用图标数据
            // The text path keeps everything up to and including the last dot and appends "txt",
            // for example D:\out\Menu.cuix gives D:\out\Menu.txt. A save path without a dot gives
            // index -1, so Substring(0, 0) is empty and the result is the relative path "txt".
            cuiIndex = strSavePath.LastIndexOf(".");
            strSaveTxtPath = strSavePath.Substring(0, cuiIndex+1) + "txt";
            if (!string.IsNullOrEmpty(strSaveTxtPath))
            {
                // FileMode.Create replaces any existing text file of that name.
                FileStream fs = new FileStream(strSaveTxtPath, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                Dictionary<string,ConvertData> dictConvertData = mCtx.mDictConvertData;
                foreach(string key in dictConvertData.Keys)
                {
                    string smallImg = dictConvertData[key].mAcadSmallImage;
                    if(smallImg == null)
                    {
                        smallImg = "";
                    }
                    string bigImg = dictConvertData[key].mAcadLargeImage;
                    if (bigImg == null)
                    {
                        bigImg = "";
                    }
                    // Each entry becomes one line of the form {"key", "small", "big"},. Missing
                    // image names are written as empty strings, so a key LINE with small image
                    // line16.bmp and no large image gives {"LINE", "line16.bmp", ""},. Values are
                    // inserted verbatim.
                    sw.WriteLine("{\"" + key + "\", \"" + smallImg + "\", \"" + bigImg + "\"},");

                }
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            #endregion
            return status;
        }


        #region public API for cuix
        /// <summary>
        /// Delegates to the CommonItems under the Header root, passing bFindFileName through. It
        /// returns false when there is no Header root or its Header is null. Reading
        /// PartialCuixItems may first create and attach a CommonConfiguration and CommonItems.
        /// </summary>
        public bool addPartialCuix(string partialCuixFileName, bool bFindFileName)
        {
            CommonItems commItems = PartialCuixItems;
            if (commItems == null)
            {
                return false;
            }
            return commItems.addPartialCuix(partialCuixFileName, bFindFileName);
        }
        /// <summary>
        /// Same lookup and side effects as addPartialCuix, then delegates the removal.
        /// </summary>
        public bool removePartialCuix(string partialCuixFileName)
        {
            CommonItems commItems = PartialCuixItems;
            if (commItems == null)
            {
                return false;
            }
            return commItems.removePartialCuix(partialCuixFileName);
        }
        /// <summary>
        /// Returns true without adding anything when the target is already listed, false when there
        /// is no catalog, and otherwise the result of adding the target as a kCUI relationship.
        /// Only the catalog changes; no root object is created for the new target.
        /// </summary>
        public bool addRelationship(string strTarget)
        {
            if (mCatalog != null)
            {
                if (mCatalog.isRelationshipExist(strTarget))
                {
                    return true;
                }
                return mCatalog.addRelationship(strTarget, CuiCatalogItemType.kCUI);
            }
            return false;
        }
        /// <summary>
        /// Returns true without adding anything when the part data already exists, false when no
        /// menu package part is loaded, and otherwise the result of adding it.
        /// </summary>
        public bool addPartData(string strPartDataName)
        {
            if (mMenuPackageParts != null)
            {
                if (mMenuPackageParts.isPartDataExist(strPartDataName))
                {
                    return true;
                }
                return mMenuPackageParts.addPartData(strPartDataName);
            }
            return false;
        }
        /// <summary>
        /// Builds a new database with an initialized ConvertContext and gives it deep copies of the
        /// catalog, roots and package part, each rebound to the new database through its
        /// clone(newDb). Modified, the image map and PartialCuiMerged are not copied and start at
        /// their defaults.
        /// </summary>
        public Database clone(IDatabaseSet dbSetCtx=null)
        {
            Database newDb = new Database(dbSetCtx,true);//创建的时候初始化convertCtx
            // The catalog is cloned without a null check, so a database that has neither read a
            // file nor built default data cannot be cloned.
            newDb.mCatalog = mCatalog.clone(newDb) as Catalog;
            if (mDictCUIRoot!= null)
            {
                newDb.mDictCUIRoot = new Dictionary<string, CuiObject>(mDictCUIRoot.Count, StringComparer.OrdinalIgnoreCase);
                foreach (KeyValuePair<string, CuiObject> kvp in mDictCUIRoot)
                {
                    if (kvp.Value!= null)
                    {
                        newDb.mDictCUIRoot.Add(kvp.Key, kvp.Value.clone(newDb));
                    }
                }
            }
            
            if(mMenuPackageParts != null)
            {
                newDb.mMenuPackageParts = mMenuPackageParts.clone(newDb) as MenuPackageParts;
            }
            // The copied paths mean both databases share the same temporary directory and source
            // file, so a write from either one changes files the other also uses.
            newDb.mStrPath = mStrPath;
            newDb.mStrFileName = mStrFileName;
            newDb.mMainVersion = mMainVersion;
          
            return newDb;

        }

        #endregion        
        
        #region cui has the same API
        /// <summary>
        /// Returns the same container as PartialCuixFiles. Because that goes through
        /// PartialCuixItems, reading it can add a CommonConfiguration and CommonItems to the
        /// Header.
        /// </summary>
        public IEnumerable PartialCuixs
        {
            get
            {
                return PartialCuixFiles;
            }
        }

        /// <summary>
        /// This getter has side effects. When the Header root exists but lacks a
        /// CommonConfiguration or CommonItems, it creates, initializes and attaches them, so even a
        /// read-only call such as hasPartialCuix can change the header. It returns null only when
        /// there is no Header root of type CustSection, or that root's Header is null.
        /// </summary>
        protected CommonItems PartialCuixItems
        {
            get
            {
                CustSection custSection = this["Header"] as CustSection;
                if (custSection == null)
                {
                    return null;
                }
                if (custSection.Header == null)
                {
                    return null;
                }
                CommonConfiguration commonConfiguration = custSection.Header.CommonConfiguration;
                if (commonConfiguration == null)
                {
                    commonConfiguration = new CommonConfiguration(this);
                    commonConfiguration.init();
                    custSection.Header.CommonConfiguration = commonConfiguration;
                }
                if (commonConfiguration.CommonItems == null)
                {
                    commonConfiguration.CommonItems = new CommonItems(this);
                    commonConfiguration.CommonItems.init();
                }
               
                return commonConfiguration.CommonItems;
            }
        }

        protected CuiObjectContainer PartialCuixFiles
        {
            get
            {
                CommonItems commItem = PartialCuixItems;
                if (commItem == null)
                {
                    return null;
                }
                return commItem.PartialCuixFiles;
            }
        }

        /// <summary>
        /// True only when the container exists and holds at least one child.
        /// </summary>
        public bool hasPartialCuix
        {
            get
            {
                CuiObjectContainer partialCuixFiles = PartialCuixFiles;
                if (partialCuixFiles != null && partialCuixFiles.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Adds mergeTab to one workspace's ribbon as a new tab. It creates a tab reference owned
        /// by the workspace's database, carrying the merge tab's menu group name and UID, and one
        /// workspace panel reference per panel of the merge tab. It returns false when an input or
        /// the merge tab's MenuGroup is missing, and true otherwise, even when nothing was added.
        /// </summary>
        private bool doAddTab(Workspace workspace, RibbonTabSource mergeTab)
        {
            if (workspace == null || workspace.RibbonRoot==null || mergeTab == null)
            {
                return false;
            }
            Database wbsdb = workspace.Database;
            Database mergedb=mergeTab.Database;
            if(wbsdb == null || mergedb == null || mergedb.MenuGroup == null)
            {
                return false;
            }
            string menuGroup = mergedb.MenuGroup.MenuGroupName;
            if (string.IsNullOrEmpty(menuGroup))
            {
                return false;
            }
            WSRibbonTabSourceReference ribbonTabSrcRef = new WSRibbonTabSourceReference(wbsdb);
            ribbonTabSrcRef.init();
            ribbonTabSrcRef.MenuGroup = menuGroup;
            ribbonTabSrcRef.TabId = mergeTab.UID;
            // An empty UID, or an existing reference with the same group and tab id, means nothing
            // is added, so repeated merges don't duplicate the tab. The panels below are added
            // only together with a new tab.
            if (!string.IsNullOrEmpty(ribbonTabSrcRef.TabId) && workspace.RibbonRoot.getWSRTabSourRefByTabId(menuGroup, ribbonTabSrcRef.TabId, null) == null)
            {
                workspace.RibbonRoot.AddSubElement(ribbonTabSrcRef, -1);
                if (mergeTab.RibbonPanelSourceReferences != null)
                {
                    foreach (RibbonPanelSourceReference panelSrcRef in mergeTab.RibbonPanelSourceReferences)
                    {
                        if (panelSrcRef != null)
                        {
                            // Panels from a database other than the set's FirstDatabase get the
                            // menu group as a namespace, for example group EXT and panel P1 give
                            // EXT.P1. Without a set context the id is used as it is.
                            // removeFromWorkspaceRoot relies on this prefix to find the panels
                            // again.
                            bool needNS = false;
                            IDatabaseSet dbsetctx = wbsdb.DatabaseSetContext;
                            Database dbMergePanel=mergeTab.Database;
                            if (dbsetctx != null && dbMergePanel != null)
                            {
                                Database cuiWS = dbsetctx.FirstDatabase;
                                if (cuiWS != dbMergePanel)
                                {
                                    needNS = true;
                                }
                            }
                            WSRibbonPanelSourceReference panelRef = new WSRibbonPanelSourceReference(wbsdb);
                            panelRef.init();
                            if (needNS)
                            {
                                panelRef.PanelId = menuGroup + "."+ panelSrcRef.PanelId;
                            }
                            else
                            {
                                panelRef.PanelId = panelSrcRef.PanelId;
                            }
                            ribbonTabSrcRef.AddSubElement(panelRef, -1);
                        }

                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Adds mergeTab's panels to the workspace reference that already points at targetTab,
        /// found by targetTab's own menu group and UID. Panel ids follow the same namespace rule as
        /// doAddTab. It returns false when targetTab has no UID, the workspace has no reference to
        /// it, or mergeTab has no panel references, and true otherwise.
        /// </summary>
        private bool doMergeTab(Workspace workspace, RibbonTabSource targetTab, RibbonTabSource mergeTab)
        {
            if (workspace == null || workspace.RibbonRoot == null || targetTab == null || mergeTab == null)
            {
                return false;
            }
            Database wbsdb = workspace.Database;
            Database mergedb = mergeTab.Database;
            if (wbsdb == null || mergedb == null || mergedb.MenuGroup == null)
            {
                return false;
            }
            string menuGroup = mergedb.MenuGroup.MenuGroupName;
            if (string.IsNullOrEmpty(menuGroup))
            {
                return false;
            }

            if (string.IsNullOrEmpty(targetTab.UID))
            {
                return false;
            }
            string reftabUID = targetTab.UID;

            string refMenuGrp = targetTab.MGroupName;
            // The lookup uses targetTab's group, not mergeTab's, because the panels go into the
            // tab the workspace already shows.
            WSRibbonTabSourceReference ribbonTabSrcRef = workspace.RibbonRoot.getWSRTabSourRefByTabId(refMenuGrp, reftabUID, null);
            if (ribbonTabSrcRef == null)
            {
                return false;
            }
            if (mergeTab.RibbonPanelSourceReferences == null)
            {
                return false;
            }
            
            foreach (RibbonPanelSourceReference panelSrcRef in mergeTab.RibbonPanelSourceReferences)
            {
                if (panelSrcRef != null)
                {
                    bool needNS = false;
                    IDatabaseSet dbsetctx = wbsdb.DatabaseSetContext;
                    Database dbMergePanel = mergeTab.Database;
                    if (dbsetctx != null && dbMergePanel != null)
                    {
                        Database cuiWS = dbsetctx.FirstDatabase;
                        if (cuiWS != dbMergePanel)
                        {
                            needNS = true;
                        }
                    }
                    string curpanelRef=null;
                    if (needNS)
                    {
                        curpanelRef=menuGroup+"."+panelSrcRef.PanelId;
                    }
                    else
                    {
                        curpanelRef=panelSrcRef.PanelId;
                    }
                    // A panel id already present under this tab reference is not added a second
                    // time.
                    if(ribbonTabSrcRef.getWSRPanelSourRefByPanelId(curpanelRef) == null)
                    {
                        WSRibbonPanelSourceReference currpanelSrcRef = new WSRibbonPanelSourceReference(wbsdb);
                        currpanelSrcRef.init();

                        currpanelSrcRef.PanelId = curpanelRef;
                        ribbonTabSrcRef.AddSubElement(currpanelSrcRef, -1);
                    }

                  
                }
            }
            
            return true;
        }
        /// <summary>
        /// Places mergeTab into each workspace in workspaceContainer. A tab from this database, or
        /// one whose behavior is AddTabOnly, is added as a new tab. Otherwise each existing tab
        /// reference in the workspace is resolved to its RibbonTabSource, and each one sharing an
        /// alias with mergeTab receives mergeTab's panels. If none matched and the behavior is
        /// MergeOrAddTab, the tab is added instead; other behaviors leave that workspace unchanged.
        /// </summary>
        public bool doMergeRibbonTabSource(CuiObjectContainer workspaceContainer, RibbonTabSource mergeTab,bool bCallFromCUI=true)
        {
            bool bResult = false;
            if (workspaceContainer == null || workspaceContainer.ChildCount == 0)
            {
                return bResult;
            }
            if (this.RibbonRoot == null || mergeTab == null)
            {
                return bResult;
            }

            // With bCallFromCUI false, a tab whose DefaultDisplay is DoNotAddToWorkspace is
            // skipped for all workspaces. mergeRibbonRootToWorkspaceRoot always passes false.
            if (!bCallFromCUI && mergeTab.DefaultDisplay == "DoNotAddToWorkspace")
            {
                return bResult;
            }

            foreach (Workspace ws in workspaceContainer)
            {
                if (ws != null && ws.RibbonRoot != null)
                {
                    WSRibbonRoot wsRibbonRoot = ws.RibbonRoot;

                    // The test compares database instances, so a tab cloned into another database
                    // counts as foreign even if its content is the same.
                    if (this == mergeTab.Database || mergeTab.AttWorkspaceBehavior == eWorkspaceBehavior.AddTabOnly)
                    {
                        bResult = doAddTab(ws,mergeTab);
                    }
                    else
                    {
                        bool bExist = false;
                        
                        //attribute behavior判定---Tab(Merge or new add)
                        if (wsRibbonRoot != null && wsRibbonRoot.WSRibbonTabSourceReferences != null)
                        {
                            foreach (WSRibbonTabSourceReference wsrtab in wsRibbonRoot.WSRibbonTabSourceReferences)
                            {
                                if (wsrtab != null)
                                {
                                    if (!string.IsNullOrEmpty(wsrtab.MenuGroup) && !string.IsNullOrEmpty(wsrtab.TabId))
                                    {
                                        string strTabId = wsrtab.TabId;    
                                        string strMenuGroup=wsrtab.MenuGroup;

                                        RibbonTabSource tabSrc = null;
                                        Database dbRef = null;
                                        IDatabaseSet dbSetCtx = this.DatabaseSetContext;
                                        if (dbSetCtx != null)
                                        {
                                            // A tab reference names its source only by menu group
                                            // and tab id, so the owning database is found by group
                                            // name. Without a set context no existing tab can
                                            // match, and only the add path below remains.
                                            dbRef = dbSetCtx.getDatabaseByName(strMenuGroup);
                                            if (dbRef != null)
                                            {
                                                tabSrc = dbRef.GetRibbonTabSource(strTabId);
                                            }
                                        }
                                        if (tabSrc != null && tabSrc.Aliass != null && mergeTab.Aliass != null)                                        
                                        {
                                            CuiObjectContainer cuiTabAliasContainer = tabSrc.Aliass as CuiObjectContainer;
                                            CuiObjectContainer mergeTabAliasContrainer = mergeTab.Aliass as CuiObjectContainer;
                                            // A match does not end the scan: mergeTab's panels go
                                            // into every existing tab that shares an alias with
                                            // it.
                                            if (CuiAttributeHelper.HasSameAlias(cuiTabAliasContainer, mergeTabAliasContrainer))
                                            {
                                                bExist = true;
                                                bResult = doMergeTab(ws, tabSrc, mergeTab);
                                                
                                            }
                                        }
                                        
                                    }
                                    
                                }
                            }
                        }
                        // bExist is reset for each workspace, so one workspace can receive a merge
                        // while another gets a new tab.
                        if (!bExist && mergeTab.AttWorkspaceBehavior == eWorkspaceBehavior.MergeOrAddTab)
                        {
                            bResult = doAddTab(ws, mergeTab);
                        }
                    }

                }
            }
            // bResult is overwritten by each add or merge, so it holds only the outcome of the
            // last one performed, or false when none ran.
            return bResult;
        }

        /// <summary>
        /// Adds a workspace entry for one pop menu or toolbar, keyed by the object's UID and its
        /// database's menu group name. Toolbars whose ToolbarVisible is hide, in any letter case,
        /// are refused, and a toolbar entry copies position, row count and orientation. It returns
        /// true only when a new entry was appended. A UID already present for the same group, an
        /// empty UID, a missing workspace root or any other object type gives false.
        /// </summary>
        private bool addToWorkspaceRoot(Workspace ws, CuiObject objItem)
        {
            if (ws == null || objItem== null)
            {
                return false;
            }
            Database db = objItem.Database;
            if (db == null)
            {
                return false;
            }
            // The object's database must have a MenuGroup root, because MenuGroupName is read from
            // it with no null check.
            string menuGroupName = db.MenuGroup.MenuGroupName;
            if (string.IsNullOrEmpty(menuGroupName))
            {
                return false;
            }
            bool bResult = false;
            if (objItem is PopMenu)
            {
                PopMenu popMenu = objItem as PopMenu;
                WSPopRoot popRoot = ws.WSPopRoot;
                if(popRoot== null)
                {
                    return false;
                }
                string uid = popMenu.UID;
                // The new entry is owned by this database, the one holding the workspaces, not by
                // the object's database.
                WSPop wsPop = new WSPop(this);
                wsPop.init();
                wsPop.pUID = uid;
                wsPop.MenuGroup = menuGroupName;
                if (!string.IsNullOrEmpty(uid) && ws.WSPopRoot.getWSPopByPUID(menuGroupName, uid) == null)
                {
                    ws.WSPopRoot.AddSubElement(wsPop, -1);
                    bResult = true;
                }
            }
            else if (objItem is Toolbar)
            {
                Toolbar toolBar = objItem as Toolbar;
                if(string.Compare(toolBar.ToolbarVisible,"hide",true,System.Globalization.CultureInfo.InvariantCulture)==0)
                {
                    return false;
                }
               
                WSToolBarRoot toolBarRoot = ws.WSToolBarRoot;
                if (toolBarRoot == null)
                {
                    return false;
                }
                string uid = toolBar.UID;
                WSToolBar wsToolBar = new WSToolBar(this);
                wsToolBar.init();
                wsToolBar.pUID = uid;
                wsToolBar.MenuGroup = menuGroupName;
                wsToolBar.xval = toolBar.xval;
                wsToolBar.yval = toolBar.yval;
                wsToolBar.rows = toolBar.rows;
                wsToolBar.ToolbarOrient = toolBar.ToolbarOrient;
                if (!string.IsNullOrEmpty(uid) && ws.WSToolBarRoot.getWSToolBarByPUID(menuGroupName, uid) == null)
                {
                    ws.WSToolBarRoot.AddSubElement(wsToolBar, -1);
                    bResult = true;
                }               
                
            }          
            return bResult;
        }

        /// <summary>
        /// Sends every ribbon tab of dbToMerge through doMergeRibbonTabSource against this
        /// database's workspaces, as a caller with bCallFromCUI false. It returns false only when
        /// dbToMerge has no ribbon root, no tab collection or no tabs; the results for individual
        /// tabs are ignored.
        /// </summary>
        protected bool mergeRibbonRootToWorkspaceRoot(Database dbToMerge,string namespaceOnly)
        {
            if (dbToMerge == null || dbToMerge.RibbonRoot == null )
            {
                return false;
            }
            RibbonTabSourceCollection RibbonTabSrcCol = dbToMerge.RibbonRoot.RibbonTabSourceCollection;
            if (RibbonTabSrcCol == null)
            {
                return false;
            }
            CuiObjectContainer ribbonTabsrcContainer = RibbonTabSrcCol.RibbonTabSources as CuiObjectContainer;
            if (ribbonTabsrcContainer == null || ribbonTabsrcContainer.ChildCount == 0)
            {
                return false;
            }
            bool bCallFromCUI = false;
            // Without a WorkspaceRoot this is null, and doMergeRibbonTabSource then returns false
            // for every tab without changing anything.
            CuiObjectContainer workspaces = this.Workspaces as CuiObjectContainer;
         
            foreach (RibbonTabSource tabSrc in ribbonTabsrcContainer)
            {
                if (tabSrc != null)
                {       
                    doMergeRibbonTabSource(workspaces, tabSrc,bCallFromCUI);
                }
            }
            return true;
        }


        /// <summary>
        /// Adds each pop menu of dbToMerge that is flagged IsMenuBarMenu to this database's
        /// workspaces; other pop menus are ignored. It returns true once the roots and containers
        /// exist, whatever addToWorkspaceRoot reports for each menu.
        /// </summary>
        protected bool mergePopMenuRootToWorkspaceRoot(Database dbToMerge,string namespaceOnly)
        {
            if (dbToMerge == null)
            {
                return false;
            }
            PopMenuRoot menuRoot =dbToMerge.PopMenuRoot;
            if (menuRoot == null)
            {
                return false;
            }
            if (menuRoot.PopMenus == null)
            {
                return false;
            }
            if (this.Workspaces == null )
            {
                return false;
            }
            CuiObjectContainer workspaces = this.Workspaces as CuiObjectContainer;
            if (workspaces == null)
            {
                return false;
            }

            // A non-empty namespaceOnly limits the target to workspaces whose name equals it
            // ignoring case, for example "Drafting" matches a workspace named "DRAFTING". An empty
            // value means every workspace. With a filter set, each workspace needs a non-null
            // WorkspaceName.
            bool bNoCare = true;
            if (!string.IsNullOrEmpty(namespaceOnly))
            {
                bNoCare = false;
            }
            
            foreach (CuiObject obj in menuRoot.PopMenus)
            {
                if (obj != null)
                {
                    PopMenu popMenu = obj as PopMenu;
                    if (popMenu != null)
                    {                        
                        // Only menu-bar pop menus get workspace entries; context menus stay in the
                        // partial database alone.
                        if (popMenu.IsMenuBarMenu == true)
                        {
                            foreach (Workspace ws in workspaces)
                            {
                                if (ws != null)
                                {
                                    if (!bNoCare)
                                    {
                                        string strWsName = ws.WorkspaceName.AbcText;
                                        if (string.Compare(strWsName, namespaceOnly, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                                        {
                                            continue;
                                        }
                                    }
                                    bool bRes=addToWorkspaceRoot(ws, popMenu);
                                }
                            }
                        }
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Adds each visible toolbar of dbToMerge to the workspaces, filtered by namespaceOnly in
        /// the same way as the pop menu merge. It returns true once the roots and containers exist,
        /// whatever the individual adds report.
        /// </summary>
        protected bool mergeToolbarRootToWorkspaceRoot(Database dbToMerge, string namespaceOnly)
        {
            if (dbToMerge == null)
            {
                return false;
            }
            ToolbarRoot toolBarRoot = dbToMerge.ToolbarRoot;
            if (toolBarRoot == null)
            {
                return false;
            }
            if (toolBarRoot.Toolbars == null)
            {
                return false;
            }
            if (this.Workspaces == null)
            {
                return false;
            }
            CuiObjectContainer workspaces = this.Workspaces as CuiObjectContainer;
            if (workspaces == null)
            {
                return false;
            }

            bool bNoCare = true;
            if (!string.IsNullOrEmpty(namespaceOnly))
            {
                bNoCare = false;
            }

            foreach (CuiObject obj in toolBarRoot.Toolbars)
            {
                if (obj != null)
                {                    
                    Toolbar toolBar = obj as Toolbar;
                    if (toolBar != null)
                    {
                        // Hidden toolbars are filtered here, before the workspace loop, and
                        // addToWorkspaceRoot applies the same test again.
                        if (string.Compare(toolBar.ToolbarVisible, "hide", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                        {
                            foreach (Workspace ws in workspaces)
                            {
                                if (ws != null)
                                {                                   
                                    if (!bNoCare)
                                    {
                                        string strWsName = ws.WorkspaceName.AbcText;
                                        if (string.Compare(strWsName, namespaceOnly, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                                        {
                                            continue;
                                        }
                                    }
                                    bool bRes=addToWorkspaceRoot(ws, toolBar);                                    
                                }
                            }
                        }
                    }
                    
                }
            }
            return true;
        }

        /// <summary>
        /// Merges a partial database's ribbon tabs, menu-bar pop menus and toolbars into this
        /// database's workspaces, in that order, and skips each kind dbToMerge lacks. The
        /// individual results are not checked: any non-null dbToMerge gives true.
        /// </summary>
        public bool mergePartialCuixToWorkspaceRoot(Database dbToMerge, string namespaceOnly)
        {
            if (dbToMerge == null)
            {
                return false;
            }
                       
            if (dbToMerge.RibbonRoot != null)
            {             
                mergeRibbonRootToWorkspaceRoot(dbToMerge, namespaceOnly);
                                                                           
            }
            if (dbToMerge.PopMenuRoot != null)
            {                
                mergePopMenuRootToWorkspaceRoot(dbToMerge, namespaceOnly);                
                
            }
            if (dbToMerge.ToolbarRoot != null)
            {                
                mergeToolbarRootToWorkspaceRoot(dbToMerge, namespaceOnly);                
            }
            
            return true;
        }
        /// <summary>
        /// Strips everything a menu group contributed to one workspace: tab references whose
        /// MenuGroup equals strGroupName ignoring case, namespaced panel references under other
        /// tabs, pop menu and toolbar entries, and a matching quick access toolbar reference. It
        /// returns false only for a null workspace or an empty group name.
        /// </summary>
        private bool removeFromWorkspaceRoot(Workspace ws, string strGroupName)
        {
            if (ws == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(strGroupName))
            {
                return false;
            }
            WSRibbonRoot wsribbonRoot = ws.RibbonRoot;
            if (wsribbonRoot != null && wsribbonRoot.WSRibbonTabSourceReferences != null)
            {
                // Matches are collected during the loops and removed afterwards, so no collection
                // is changed while it is being enumerated. The same pattern is used for pop menus
                // and toolbars below.
                List<WSRibbonTabSourceReference> listNeedRemove= new List<WSRibbonTabSourceReference>();
                List<WSRibbonPanelSourceReference> listRibbonPanelNeedRemove= new List<WSRibbonPanelSourceReference>();
                foreach (WSRibbonTabSourceReference wsrtab in ws.RibbonRoot.WSRibbonTabSourceReferences)
                {
                    if (wsrtab != null)
                    {
                        string menuGroup = wsrtab.MenuGroup;
                        if (!string.IsNullOrEmpty(menuGroup))
                        {
                            if (string.Compare(strGroupName, menuGroup, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                            {                                
                                listNeedRemove.Add(wsrtab);
                            }
                            else
                            {
                                if(wsrtab.WSRibbonPanelSourceReferences != null)
                                {
                                    foreach(WSRibbonPanelSourceReference wsrPanel in wsrtab.WSRibbonPanelSourceReferences)
                                    {
                                        if(wsrPanel!=null)
                                        {
                                            string wsrPanelId = wsrPanel.PanelId;
                                            if (!string.IsNullOrEmpty(wsrPanelId))
                                            {
                                                int iDot=-1;
                                                // A panel id's group is the text before its first
                                                // dot, which matches the prefix doAddTab and
                                                // doMergeTab add. With group EXT, EXT.P1 is removed
                                                // while P1 and OTHER.P1 stay. Panels under a tab of
                                                // the removed group are not checked, because the
                                                // whole tab goes.
                                                iDot = wsrPanelId.IndexOf('.');
                                                if (-1 != iDot)
                                                {
                                                    string strGroupFromPanel;
                                                    strGroupFromPanel = wsrPanelId.Substring(0, iDot);
                                                    if (!string.IsNullOrEmpty(strGroupFromPanel))
                                                    {
                                                        if (string.Compare(strGroupName, strGroupFromPanel, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                                        {
                                                            listRibbonPanelNeedRemove.Add(wsrPanel);
                                                        }

                                                    }
                                                    
                                                }
                                                
                                            }
                                        }

                                    }
                                }

                                
                            }
                        }
                    }
                }
                {
                    int icount = listNeedRemove.Count;
                    for (int i = 0; i < icount; i++)
                    {
                        WSRibbonTabSourceReference wsr = listNeedRemove[i];
                        wsribbonRoot.RemoveSubElement(wsr);
                    }
                }
                {
                    int icount = listRibbonPanelNeedRemove.Count;
                    for (int i = 0; i < icount; i++)
                    {
                        WSRibbonPanelSourceReference wsrp = listRibbonPanelNeedRemove[i];
                        // Panels are removed through the ribbon root, not through their tab; the
                        // tab that held each one is not tracked.
                        wsribbonRoot.RemoveWSPanelSourceRef(wsrp);
                    }
                }
                
            }
            WSPopRoot wsPopRoot = ws.WSPopRoot;
            if (wsPopRoot != null && wsPopRoot.WSPops != null)
            {
                List<WSPop> listNeedRemove = new List<WSPop>();
                foreach (WSPop wsPop in wsPopRoot.WSPops)
                {
                    if (wsPop != null)
                    {
                        string menuGroup = wsPop.MenuGroup;
                        if (!string.IsNullOrEmpty(menuGroup))
                        {
                            if (string.Compare(strGroupName, menuGroup, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                            {
                                listNeedRemove.Add(wsPop);

                            }
                        }
                        
                    }
                }
                {
                    int icount = listNeedRemove.Count;
                    for (int i = 0; i < icount; i++)
                    {
                        WSPop wsp = listNeedRemove[i];
                        wsPopRoot.RemoveSubElement(wsp);
                    }
                }
            }
            WSToolBarRoot wsToolBarRoot = ws.WSToolBarRoot;
            if (wsToolBarRoot != null && wsToolBarRoot.WSToolbars != null)
            {
                List<WSToolBar> listNeedRemove = new List<WSToolBar>();
                foreach (WSToolBar wsp in wsToolBarRoot.WSToolbars)
                {
                    if (wsp != null)
                    {
                        string menuGroup = wsp.MenuGroup;
                        if (!string.IsNullOrEmpty(menuGroup))
                        {
                            if (string.Compare(strGroupName, menuGroup, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                            {
                                listNeedRemove.Add(wsp);
                            }
                        }
                        
                    }
                }
                {
                    int icount = listNeedRemove.Count;
                    for (int i = 0; i < icount; i++)
                    {
                        WSToolBar wsT = listNeedRemove[i];
                        wsToolBarRoot.RemoveSubElement(wsT);
                    }
                }
            }

            // The workspace holds a single quick access toolbar reference, and it is removed only
            // if it belongs to the group.
            WSQuickAccessToolbarRoot wsQuickRoot = ws.WSQuickAccessToolbarRoot;
             if(wsQuickRoot != null)
            {
                WSQuickAccessToolbarReference wsQucikRef = wsQuickRoot.WSQuickAccessToolbarReference;
                if(wsQucikRef != null)
                {
                    string strMenuGroup = wsQucikRef.MenuGroup;
                    if(!string.IsNullOrEmpty(strMenuGroup))
                    {
                        if(string.Compare(strMenuGroup, strGroupName, true, System.Globalization.CultureInfo.InvariantCulture)==0)
                        {
                            wsQuickRoot.RemoveSubElement(wsQucikRef);
                        }
                    }
                    
                }
            }

            return true;
        }

        /// <summary>
        /// Applies removeFromWorkspaceRoot to every workspace and ignores the result for each one.
        /// It returns false only for an empty name or when there are no workspaces.
        /// </summary>
        public bool unloadPartialCuixFromWorkspaceRoot(string strGroupName)
        {
            if (string.IsNullOrEmpty(strGroupName))
            {
                return false;
            }
            if (this.Workspaces == null)
            {
                return false;
            }
            CuiObjectContainer workspaces =this.Workspaces as CuiObjectContainer;
            if (workspaces == null)
            {
                return false;
            }
            foreach (Workspace ws in workspaces)
            {
                if (ws != null)
                {
                    bool bRes = removeFromWorkspaceRoot(ws, strGroupName);
                }
            }
            return true;
        }
        #endregion

        #region New Api


        /// <summary>
        /// Anyone can read it, but only this class, derived classes or the same assembly can set
        /// it.
        /// </summary>
        public bool PartialCuiMerged
        {
            get
            {
                return mbPartialCuiMerged;
            }
           
            protected internal set
            {
                mbPartialCuiMerged = value;
            }
        }


        #endregion
        #region Implementation
        protected string fullPartialCuixPath(string cuixName)
        {
            return cuixName;

        }
        /// <summary>
        /// Loads an image as a WPF ImageSource in two steps. First the image map is searched for an
        /// entry whose package name equals imageName ignoring case. The first such source file that
        /// opens decides the result, and a decode failure there returns null without trying the
        /// directory. Otherwise the name is resolved with GetFullImagePath and, if that file
        /// exists, decoded and added to the map. It returns null for an empty name.
        /// </summary>
        public System.Windows.Media.ImageSource getImageSouce(string imageName, System.Drawing.Size size)
        {
            if (string.IsNullOrEmpty(imageName))
            {
                return null;
            }
            System.Windows.Media.ImageSource imgSource = null;

            // DictImagePathMap creates the map on first access, so this test always passes and the
            // map exists afterwards.
            if (DictImagePathMap != null)
            {
                foreach (KeyValuePair<string, string> kvp in DictImagePathMap)
                {
                    if (kvp.Key != null && kvp.Value != null)
                    {
                        string imgName = kvp.Value;
                        if (string.Compare(imgName, imageName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        {
                            System.Drawing.Imaging.ImageFormat iFormat = ImageFormat.Bmp;
                            MemoryStream tempFs = new MemoryStream();
                            FileStream fs = null;
                            try
                            {
                               fs = new FileStream(kvp.Key, FileMode.Open, FileAccess.Read);
                            }
                            catch
                            {
                                fs = null;
                            }
                            if (fs != null)
                            {
                                try
                                {
                                    System.Drawing.Bitmap bmpFile = (System.Drawing.Bitmap)System.Drawing.Bitmap.FromStream(fs);
                                    // BMP and PNG keep their format, while ICO sources are
                                    // re-encoded as BMP.
                                    if (bmpFile.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                                    {
                                        iFormat = ImageFormat.Bmp;
                                    }
                                    else if (bmpFile.RawFormat.Equals(ImageFormat.Png))
                                    {
                                        iFormat = ImageFormat.Png;
                                    }
                                    else if (bmpFile.RawFormat.Equals(ImageFormat.Icon))
                                    {
                                        iFormat = ImageFormat.Bmp;
                                    }
                                    else
                                    {
                                        fs.Close();
                                        // Any other format closes the file and moves on to the
                                        // next map entry with the same name.
                                        continue;
                                    }
                                    // Re-encoding into a MemoryStream and giving BitmapImage a
                                    // copy of the bytes lets the source file be closed before the
                                    // image is used.
                                    bmpFile.Save(tempFs, iFormat);
                                    BitmapImage bimg = null;
                                    bimg = new BitmapImage();
                                    bimg.BeginInit();
                                    bimg.StreamSource = new MemoryStream(tempFs.ToArray());
                                    bimg.EndInit();
                                    imgSource = bimg;
                                    fs.Close();
                                }
                                catch (Exception)
                                {

                                    fs.Close();
                                }
                                return imgSource;
                            }                            
                        }
                    }
                }
            }

            string imgFullPath = GetFullImagePath(imageName);

            try
            {
                if (File.Exists(imgFullPath))
                {
                    FileStream fs = null;
                    try
                    {
                        fs = new FileStream(imgFullPath, FileMode.Open, FileAccess.Read);
                    }
                    catch
                    {

                        fs = null;
                    }
                    if (fs == null)
                    {
                        return null;
                    }
                    // Recording the resolved path under imageName sends later lookups for the same
                    // name through the map branch above.
                    if (DictImagePathMap != null)
                    {
                        if (!DictImagePathMap.ContainsKey(imgFullPath))
                        {
                            DictImagePathMap.Add(imgFullPath, imageName);
                        }
                    }
                    ImageFormat iFormat = ImageFormat.Bmp;
                    MemoryStream tempFs = new MemoryStream();
                    Bitmap bmpFile = (Bitmap)Bitmap.FromStream(fs);
                    if (bmpFile.RawFormat.Equals(ImageFormat.Bmp))
                    {
                        iFormat = ImageFormat.Bmp;
                    }
                    else if (bmpFile.RawFormat.Equals(ImageFormat.Png))
                    {
                        iFormat = ImageFormat.Png;
                    }
                    else if (bmpFile.RawFormat.Equals(ImageFormat.Icon))
                    {
                        iFormat = ImageFormat.Bmp;
                    }
                    bmpFile.Save(tempFs, iFormat);
                    fs.Close();
                    BitmapImage bimg = null;
                    bimg = new BitmapImage();
                    bimg.BeginInit();
                    bimg.StreamSource = new MemoryStream(tempFs.ToArray());
                    bimg.EndInit();
                    imgSource = bimg;

                    return imgSource;
                }
            }
            catch
            {
                
            }
            return imgSource;
        }
        #endregion
        #region collection
        /// <summary>
        /// Returns null without a WorkspaceRoot. A WorkspaceRoot is expected to have a
        /// WorkspaceConfigRoot, because that is read without a null check.
        /// </summary>
        public IEnumerable WorkspaceConfigs
        {
            get
            {
                WorkspaceRoot wsRoot = this.WorkspaceRoot;
                if (wsRoot != null)
                {
                    return wsRoot.WorkspaceConfigRoot.WorkspaceConfigs;
                }
                return null;
            }
        }
        public IEnumerable Workspaces
        {
            get
            {
                WorkspaceRoot wsRoot = this.WorkspaceRoot;
                if (wsRoot != null)
                {
                    return wsRoot.Workspaces;
                }
                return null;
            }
        }

        /// <summary>
        /// The typed root getters look up fixed names in the case-insensitive dictionary and return
        /// null when the name is missing or holds a different type. AcceleratorRoot and
        /// ImageMenuRoot instead create and register an empty root.
        /// </summary>
        public CustSection Header
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("Header"))
                {
                    return NamedCuiObjectDictionary["Header"] as CustSection;
                }
                return null;

            }
        }
        public RibbonRoot RibbonRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("RibbonRoot"))
                {
                    return NamedCuiObjectDictionary["RibbonRoot"] as RibbonRoot;
                }
                return null;

            }
        }
        public WorkspaceRoot WorkspaceRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("WorkspaceRoot"))
                {
                    return NamedCuiObjectDictionary["WorkspaceRoot"] as WorkspaceRoot;
                }
                return null;
            }
        }
        public PopMenuRoot PopMenuRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("PopMenuRoot"))
                {
                    return NamedCuiObjectDictionary["PopMenuRoot"] as PopMenuRoot;
                }
                return null;
            }
        }
        public PopMenuRoot_Documentless PopMenuRoot_Documentless
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("PopMenuRoot_Documentless"))
                {
                    return NamedCuiObjectDictionary["PopMenuRoot_Documentless"] as PopMenuRoot_Documentless;
                }
                return null;
            }

        }

        public MenuGroup MenuGroup
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("MenuGroup"))
                {
                    return NamedCuiObjectDictionary["MenuGroup"] as MenuGroup;
                }
                return null;
            }
        }

        public ToolbarRoot ToolbarRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("ToolbarRoot"))
                {
                    return NamedCuiObjectDictionary["ToolbarRoot"] as ToolbarRoot;
                }
                return null;
            }
        }
        /// <summary>
        /// Reading this property adds an empty AcceleratorRoot when none exists, so a later write
        /// also emits an AcceleratorRoot.cui part. The new root is constructed, but init is not
        /// called on it.
        /// </summary>
        public AcceleratorRoot AcceleratorRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("AcceleratorRoot"))
                {
                    return NamedCuiObjectDictionary["AcceleratorRoot"] as AcceleratorRoot;
                }
                AcceleratorRoot acceRoot = new AcceleratorRoot(this);
                NamedCuiObjectDictionary.Add("AcceleratorRoot", acceRoot);
                return acceRoot;
            }
        }

        public OverrideRoot OverrideRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("OverrideRoot"))
                {
                    return NamedCuiObjectDictionary["OverrideRoot"] as OverrideRoot;
                }
                return null;
            }
        }

        public DoubleClickRoot DoubleClickRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("DoubleClickRoot"))
                {
                    return NamedCuiObjectDictionary["DoubleClickRoot"] as DoubleClickRoot;
                }
                return null;
            }
        }
        public MouseButtonRoot MouseButtonRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("MouseButtonRoot"))
                {
                    return NamedCuiObjectDictionary["MouseButtonRoot"] as MouseButtonRoot;
                }
                return null;
            }
        }
        public LSPFiles LSPFiles
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("LSPFiles"))
                {
                    return NamedCuiObjectDictionary["LSPFiles"] as LSPFiles;
                }
                return null;
            }
        }
        public QuickPropertiesRoot QuickPropertiesRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("QuickPropertiesRoot"))
                {
                    return NamedCuiObjectDictionary["QuickPropertiesRoot"] as QuickPropertiesRoot;
                }
                return null;
            }
        }
        public RolloverTooltipRoot RolloverTooltipRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("RolloverTooltipRoot"))
                {
                    return NamedCuiObjectDictionary["RolloverTooltipRoot"] as RolloverTooltipRoot;
                }
                return null;
            }
        }
        public QuickAccessToolbarRoot QuickAccessToolbarRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("QuickAccessToolbarRoot"))
                {
                    return NamedCuiObjectDictionary["QuickAccessToolbarRoot"] as QuickAccessToolbarRoot;
                }
                return null;
            }
        }
        /// <summary>
        /// Reading this property adds an empty ImageMenuRoot when none exists, which write then
        /// saves as ImageMenuRoot.cui. init is not called on it.
        /// </summary>
        public ImageMenuRoot ImageMenuRoot
        {
            get
            {
                if (NamedCuiObjectDictionary.ContainsKey("ImageMenuRoot"))
                {
                    return NamedCuiObjectDictionary["ImageMenuRoot"] as ImageMenuRoot;
                }
                ImageMenuRoot imgRoot = new ImageMenuRoot(this);
                NamedCuiObjectDictionary.Add("ImageMenuRoot", imgRoot);
                return imgRoot;
            }
        }
        /// <summary>
        /// Name of the first workspace whose DefaultWorkspace is "true" in any letter case. It
        /// returns null without a WorkspaceRoot, without workspaces, or when no workspace is
        /// marked. DefaultWorkspace must be non-null on each workspace checked.
        /// </summary>
        public string DefaultWorkspaceName
        {
            get
            {
                WorkspaceRoot wsRoot = this.WorkspaceRoot;
                if (wsRoot != null)
                {
                    if (wsRoot.Workspaces == null)
                    {
                        return null;
                    }
                    foreach (Workspace ws in wsRoot.Workspaces)
                    {
                        if (ws != null && ws.DefaultWorkspace.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                        {
                            return ws.WorkspaceName.AbcText;
                        }
                    }

                }
                return null;
            }
        }

        public string MenuGroupName
        {
            get
            {
                if (this.MenuGroup != null)
                {
                    return this.MenuGroup.MenuGroupName;
                }
                return null;
            }
        }
        #endregion

        #region API
        /// <summary>
        /// Returns the first workspace whose name equals name ignoring case under the invariant
        /// culture; workspaces without a WorkspaceName are skipped. A null name matches only a
        /// workspace whose AbcText is null.
        /// </summary>
        public Workspace GetWorkspace(string name)
        {
            if (this.Workspaces == null)
            {
                return null;
            }
            foreach (Workspace workspace in this.Workspaces)
            {
                if (workspace != null)
                {
                    
                    if(workspace.WorkspaceName!= null&&
                        string.Compare(workspace.WorkspaceName.AbcText, name, true, System.Globalization.CultureInfo.InvariantCulture)==0)
                    {
                        return workspace;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Exact, case-sensitive UID match. Configs with an empty UID never match, so a null or
        /// empty UID always gives null.
        /// </summary>
        public WorkspaceConfig GetWorkspaceConfig(string UID)
        {
            if (this.WorkspaceConfigs != null)
            {
                foreach (WorkspaceConfig config in this.WorkspaceConfigs)
                {
                    if (config != null)
                    {
                        if (!string.IsNullOrEmpty(config.UID) && config.UID == UID)
                        {
                            return config;
                        }
                    }
                }
            }
            return null;
        }
        public RibbonTabSource GetRibbonTabSource(string tabId)
        {
            RibbonRoot rootRibbon = this.RibbonRoot;
            if (rootRibbon != null)
            {
                return rootRibbon.GetTabSourceById(tabId, null);
            }
            return null;
        }
        public RibbonPanelSource GetRibbonPanelSource(string panelId,object tag=null)
        {
            RibbonRoot rootRibbon = this.RibbonRoot;
            if (rootRibbon != null)
            {
                return rootRibbon.GetPanelSourceById(panelId,tag);
            }
            return null;
        }
        /// <summary>
        /// Searches the MenuGroup root's macro groups for an exact, case-sensitive name match. A
        /// null entry in the container ends the search with null, so groups after it are not
        /// reached.
        /// </summary>
        public MacroGroup GetMacroGroup(string sMacroGroupName)
        {
            if (sMacroGroupName == null)
            {
                return null;
            }
            MenuGroup menugrp = this.MenuGroup;
            if (menugrp == null)
            {
                return null;
            }
            CuiObjectContainer MacrogrpContainer = menugrp.MacroGroups as CuiObjectContainer;
            if (MacrogrpContainer == null)
            {
                return null;
            }
            foreach (MacroGroup MacrgItemGrp in MacrogrpContainer)
            {
                // The whole search stops at a null entry; it does not skip to the next one.
                if (MacrgItemGrp == null)
                {
                    return null;
                }
                if (sMacroGroupName == MacrgItemGrp.MacroGroupName)
                {
                    return MacrgItemGrp;
                }

            }
            return null;
        }

        public MenuMacro GetMenuMarco(string menuMacroId)
        {
            if (menuMacroId == null)
            {
                return null;
            }
            MenuGroup menugrp = this.MenuGroup;
            if (menugrp== null)
            {
                return null;
            }
            return menugrp.GetmMenuMarcoByMacroId(menuMacroId);
        }
        /// <summary>
        /// Checks workspace configurations, not the workspaces themselves, for a name equal to
        /// wsName under current-culture case-insensitive comparison. With bOnlyVisible set, configs
        /// whose Display is false are ignored.
        /// </summary>
        public bool hasWorkSpace(string wsName,bool bOnlyVisible)
        {
            if (string.IsNullOrEmpty(wsName))
            {
                return false;
            }
            if (this.WorkspaceConfigs == null)
            {
                return false;
            }
            foreach (WorkspaceConfig wsCfg in this.WorkspaceConfigs)
            {
                if (wsCfg == null)
                {
                    continue;
                }
                if (!wsCfg.Display && bOnlyVisible)
                {
                    continue;
                }
                Name wsCfgName = wsCfg.WorkspaceName;
                if (wsCfgName == null)
                {
                    continue;
                }
                string strWsName = wsCfgName.Value;
                if (!string.IsNullOrEmpty(strWsName) && strWsName.Equals(wsName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }

            }
            
            return false;
        }
        public bool isMenubarVisible(string wsName)
        {
            if (string.IsNullOrEmpty(wsName))
            {
                return false;
            }
            Workspace temp=GetWorkspace(wsName);
            if (temp != null)
            {
                return temp.isMenubarVisible();
            }

            return false;
        }

        public bool isNavigationBarVisible(string wsName)
        {
            if (string.IsNullOrEmpty(wsName))
            {
                return false;
            }


            Workspace temp = GetWorkspace(wsName);
            if (temp != null)
            {
                return temp.isNavigationBarVisible();
            }

            return false;
        }

        /// <summary>
        /// Unlike isMenubarVisible and isNavigationBarVisible, which default to false, this
        /// defaults to true when the name is empty or no workspace has that name.
        /// </summary>
        public bool isRibbonMenuBarVisible(string wsName)
        {
            if (string.IsNullOrEmpty(wsName))
            {
                return true;
            }

            Workspace temp = GetWorkspace(wsName);
            if (temp != null)
            {
                return temp.isRibbonMenuBarVisible();
            }

            return true;
        }
        /// <summary>
        /// Resolves the menu group through the database set, so a database that is not in a set
        /// gets null even for its own group name.
        /// </summary>
        public MenuGroup GetMenuGroupByName(string groupName)
        {
            if (this.DatabaseSetContext == null)
            {
                return null;
            }
            Database db = this.DatabaseSetContext.getDatabaseByName(groupName);
            if (db == null)
            {
                return null;
            }
            return db.MenuGroup;
            
        }

        /// <summary>
        /// Returns the name to use for an image inside the package. Names that are empty, have no
        /// dot or no extension, are rooted, or make Path.GetExtension throw come back unchanged. A
        /// relative name whose file exists under the temporary directory also comes back unchanged.
        /// Otherwise it is URI-unescaped, for example my%20icon.png gives my icon.png, and the
        /// original is returned if unescaping throws.
        /// </summary>
        public string GetURIImageFileName(string imageFileName)
        {
            if (string.IsNullOrEmpty(imageFileName))
            {
                return imageFileName;
            }
            if (!imageFileName.Contains("."))
            {
                return imageFileName;
            }
            try
            {
                if (string.IsNullOrEmpty(Path.GetExtension(imageFileName)))
                {
                    return imageFileName;
                }
                if (Path.IsPathRooted(imageFileName))
                {
                    return imageFileName;
                }
            }
            catch
            {
                return imageFileName;
            }
            string IMG_PATH = CuixTempPath + "\\";
            string fileFullPath = IMG_PATH + imageFileName;
            string strImageUriName = imageFileName;
            if (!File.Exists(fileFullPath))
            {
                try
                {
                    strImageUriName = Uri.UnescapeDataString(imageFileName);
                }
                catch
                {
                    return strImageUriName;
                }

            }
            return strImageUriName;

        }
        /// <summary>
        /// Joins the temporary directory and an image name with a backslash. For a%20b.png this
        /// gives &lt;dir&gt;\a%20b.png when that file exists, and otherwise &lt;dir&gt;\a b.png,
        /// which is not checked for existence. Names that are empty or have no extension come back
        /// unchanged, not as paths.
        /// </summary>
        public string GetFullImagePath(string imageFileName)
        {
            if (string.IsNullOrEmpty(imageFileName))
            {
                return imageFileName;
            }
            if (!imageFileName.Contains("."))
            {
                return imageFileName;
            }
            try
            {
                if (string.IsNullOrEmpty(Path.GetExtension(imageFileName)))
                {
                    return imageFileName;
                }
            }
            catch
            {
                return imageFileName;
            }
            string IMG_PATH = CuixTempPath + "\\";
            string fileFullPath = IMG_PATH + imageFileName;

            if (!File.Exists(fileFullPath))
            {
                try
                {
                    string strImageUriName = Uri.UnescapeDataString(imageFileName);
                    fileFullPath= IMG_PATH+strImageUriName;
                }
                catch
                {
                    return fileFullPath;
                }
                
            }
            return fileFullPath;


        }

        /// <summary>
        /// The current workspace is named by the first configuration flagged myWorkspace, and the
        /// workspace with that name, compared ignoring case, is returned. It returns null when
        /// there is no WorkspaceRoot, no flagged configuration, an empty name or no matching
        /// workspace. The flagged config must have a WorkspaceName.
        /// </summary>
        public Workspace GetCurrentWorkSpace()
        {
            if (this.WorkspaceRoot == null)
            {
                return null;
            }
            CuiObjectContainer wsRootCfgContainer = this.WorkspaceConfigs as CuiObjectContainer;
            if (wsRootCfgContainer == null)
            {
                return null;
            }
            string currName = null;
            foreach (WorkspaceConfig wsrCfg in wsRootCfgContainer)
            {
                if (wsrCfg != null)
                {
                    if (wsrCfg.myWorkspace == true)
                    {
                        currName = wsrCfg.WorkspaceName.AbcText;
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(currName))
            {
                return null;
            }
            CuiObjectContainer workspaceContainer = this.Workspaces as CuiObjectContainer;
            if (workspaceContainer == null)
            {
                return null;
            }
            Workspace currWorkspace = null;
            foreach (Workspace ws in workspaceContainer)
            {
                if (ws != null)
                {
                    if (ws.WorkspaceName != null)
                    {
                        if (string.Compare(ws.WorkspaceName.AbcText, currName,true,System.Globalization.CultureInfo.InvariantCulture)==0)
                        {
                            currWorkspace = ws;
                            break;
                          
                        }
                    }
                }
            }
            return currWorkspace;

        }

        /// <summary>
        /// Follows the current workspace's quick access toolbar reference to the toolbar with that
        /// id in this database's QuickAccessToolbarRoot. The reference's menu group is not
        /// consulted, so the id is always looked up locally.
        /// </summary>
        public QuickAccessToolbar GetCurrentQuickAccessToolbar()
        {
            if (this.QuickAccessToolbarRoot == null)
            {
                return null;
            }
            Workspace ws = GetCurrentWorkSpace();
            if (ws == null)
            {
                return null;
            }
            if (ws.WSQuickAccessToolbarRoot == null)
            {
                return null;
            }
            WSQuickAccessToolbarReference wsqReference = ws.WSQuickAccessToolbarRoot.WSQuickAccessToolbarReference;
            if (wsqReference == null || wsqReference.ToolbarId == null)
            {
                return null;
            }

            return this.QuickAccessToolbarRoot.GetQuickAccessToolbarById(wsqReference.ToolbarId);
        }
        #endregion
    }
}
