/*
 * Models the pieces of a menu customization file as a tree of CuiObject nodes that are read from
 * and written to XML through cursor-based filers. CuiObject holds the shared state: database link,
 * name, value, opaque data and tag, UID and revision record. It also declares virtual hooks whose
 * base versions do nothing or return false, null or kOk, and subclasses such as CommonCuiObject,
 * ItemCuiObject, MenuPackageParts and PartData override them. Reading positions a CuiReadFiler's
 * current node and lets each object's read take its fields from that node; writing has each object
 * append its element under the CuiWriteFiler's current node. Copying goes through clone, which
 * builds a fresh object for a target database and then calls copyFrom, with every override
 * chaining to its base first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZwXML;

namespace RaltaRen
{
    //<CuiHeader>
    public class CuiObject : ICuiData
    {
        //<CuiSupportOverriding>
        protected object mTagEx = null;

        /// <summary>
        /// Only the IsInitialized setter and copyFrom assign this flag, so it stays false until a
        /// caller sets it.
        /// </summary>
        protected bool mbIsInitialized = false;//是否初始化标志
        /// <summary>
        /// Owning database; it is null when the object is built with the name/value constructor,
        /// and then MGroupName and DatabaseSetContext return null and ChangeModifiedRev creates no
        /// revision record.
        /// </summary>
        protected Database mDatabase;
        /// <summary>
        /// Opaque payload stored by setData; copyFrom and wcopyFrom share the same reference, and
        /// compare looks at it only through its ToString text.
        /// </summary>
        protected object mdata;
        /// <summary>
        /// Exposed through CuiObjectEntityNode and not carried over by copyFrom, so a clone starts
        /// without it.
        /// </summary>
        protected object mEntityNode;//对应实体节点

        /// <summary>
        /// Exposed as IsCustomImage; copyFrom does not copy it, so a clone starts with false.
        /// </summary>
        protected bool mbCustomImage = false;//标识图片是否为CUI文件内定制

        /// <summary>
        /// Set by ChangeModifiedRev to its argument and forced to true by
        /// ChangeSubNodesModifiedRev; it decides whether the revision record takes the database's
        /// main version or zeros.
        /// </summary>
        protected bool mModified;
        /// <summary>
        /// Left null by both base constructors and not copied by the base copyFrom; ItemCuiObject
        /// assigns a generated value and copies it explicitly.
        /// </summary>
        protected string mUID;
        /// <summary>
        /// Created on demand by ChangeModifiedRev, and only when a database is attached.
        /// </summary>
        protected ModifiedRev mModifiedRev;
        //</CuiSupportOverriding>

        //</CuiHeader>
        protected object mTag = null;

        //<CuiSupportDragDrop>
        protected string msNameEx = string.Empty;

        /// <summary>
        /// Both flags start true and are copied by copyFrom.
        /// </summary>
        protected bool mbIsVisible = true;
        protected bool mbIsEnabled = true;

        // 拖拽描述文字
        protected string msDescriptionEx = string.Empty;

        //</CuiSupportDragDrop>

        public CuiObject(Database db)
        {
            // Only the database is stored here; name, value, flags and tags keep their field
            // initializers, and UID stays null.
            mDatabase = db;
        }

        [System.ComponentModel.Browsable(false)]
        public Database Database
        {
            set
            {
                mDatabase = value;
            }

            get
            {
                return mDatabase;
            }
        }

        /// <summary>
        /// Resolves through the database's menu group and yields null when either the database or
        /// its MenuGroup is missing.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string MGroupName
        {
            get
            {
                Database database = this.Database;
                if (database != null)
                {
                    if (database.MenuGroup != null)
                    {
                        return database.MenuGroup.MenuGroupName;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Builds a detached object with no database, so Database, MGroupName and
        /// DatabaseSetContext return null until Database is assigned.
        /// </summary>
        public CuiObject(string name, string value)
        {
            mName = name;
            mValue = value;
        }

        [System.ComponentModel.Browsable(false)]
        public string Name
        {
            get { return mName; }
        }
        /// <summary>
        /// Field initializers run before either constructor body, so the name starts as an empty
        /// string rather than null; read and copyFrom overwrite it.
        /// </summary>
        protected string mName = string.Empty;

        [System.ComponentModel.Browsable(false)]
        public string NameEx
        {
            get { return msNameEx; }
            set { msNameEx = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public object TagEx
        {
            get { return mTagEx; }
            set { mTagEx = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsVisible
        {
            get { return mbIsVisible; }
            set { mbIsVisible = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsEnabled
        {
            get { return mbIsEnabled; }
            set { mbIsEnabled = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string DescriptionEx
        {
            get { return msDescriptionEx; }
            set { msDescriptionEx = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsInitialized
        {
            get { return mbIsInitialized; }
            set { mbIsInitialized = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        protected string mValue = string.Empty;

        [System.ComponentModel.Browsable(false)]
        public string UID
        {
            get
            {
                return mUID;
            }

            set
            {
                mUID = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ModifiedRev ModifiedRev
        {
            get
            {
                return mModifiedRev;
            }

            set
            {
                mModifiedRev = value;
            }
        }

        /// <summary>
        /// Stamps the revision record. With userRev true the record takes the database's main
        /// version and UserVersion becomes 1; with false, major and minor drop to 0 and UserVersion
        /// keeps its old value. Example: with MainVersion 2.5, userRev true gives 2, 5 and 1, while
        /// false gives 0, 0 and the previous UserVersion. A missing record is created only when a
        /// database exists, and a missing MainVersion is first set to 0.0 so that the reads below
        /// have a value.
        /// </summary>
        public virtual void ChangeModifiedRev(bool userRev = true)
        {
            mModified = userRev;
            if (this.ModifiedRev == null && this.Database != null)
            {
                this.ModifiedRev = new ModifiedRev(this.Database);
            }
            if (this.Database != null && this.Database.MainVersion == null)
            {
                this.Database.MainVersion = new System.Version(0, 0);
            }
            if (this.ModifiedRev != null)
            {
                this.ModifiedRev.MajorVersion = mModified ? this.Database.MainVersion.Major : 0;
                this.ModifiedRev.MinorVersion = mModified ? this.Database.MainVersion.Minor : 0;
                this.ModifiedRev.UserVersion = mModified ? 1 : this.ModifiedRev.UserVersion;
            }
        }

        /// <summary>
        /// The base version only marks this object modified, whatever the argument; it leaves
        /// ModifiedRev untouched.
        /// </summary>
        public virtual void ChangeSubNodesModifiedRev(bool userRev = true)
        {
            mModified = true;
        }

        /// <summary>
        /// The base object has no attribute store, so hasAttribute reports false, every lookup
        /// returns null and writes are ignored; CommonCuiObject backs these hooks with a
        /// dictionary.
        /// </summary>
        public virtual bool hasAttribute(string attName)
        {
            return false;
        }

        public virtual string getAttributeValue(string attName)
        {
            return null;
        }

        public virtual void setAttributeValue(string attName, string attValue)
        {

        }

        /// <summary>
        /// Takes Name and Value from the filer's current node without moving the cursor, so the
        /// caller must position the filer first. Subclasses call this before reading their own
        /// attributes and stop on any status other than kOk. A missing filer or current node yields
        /// kNullObjPtr.
        /// </summary>
        public virtual FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            if (filer == null || filer.CurrentNode == null)
            {
                return FilerStatus.kNullObjPtr;
            }
            mName = filer.CurrentNode.Name;
            mValue = filer.CurrentNode.Value;
            return FilerStatus.kOk;
        }

        /// <summary>
        /// The base write emits nothing and reports success; types that appear in the output
        /// override it.
        /// </summary>
        public virtual FilerStatus write(CuiWriteFiler filer)
        {
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Base objects are leaves: hasChildren is false and Children is null, so code that
        /// enumerates children must check for null.
        /// </summary>
        public virtual bool hasChildren()
        {
            return false;
        }

        [System.ComponentModel.Browsable(false)]
        public virtual System.Collections.IEnumerable Children
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Merging is not supported at this level; callers get kNotImplemented unless a subclass
        /// overrides it.
        /// </summary>
        public virtual eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            return eMergeResult.kNotImplemented;
        }

        /// <summary>
        /// Tests equality by UID, Name and Value with ordinal string equality, then by the data's
        /// ToString text only when both sides hold data; if either side's data is null, the data is
        /// not compared. Attributes, flags and tags are ignored. Because the base constructor
        /// leaves UID null and the base copyFrom does not copy it, a base clone of an object that
        /// has a UID compares unequal to it.
        /// </summary>
        public virtual bool compare(CuiObject cuiObjSrc)
        {
            if (cuiObjSrc == null)
                return false;
            if (UID != cuiObjSrc.UID)
                return false;
            if (mName != cuiObjSrc.Name)
                return false;
            if (mValue != cuiObjSrc.Value)
                return false;
            if (mdata != null && cuiObjSrc.mdata != null && mdata.ToString() != cuiObjSrc.mdata.ToString())
                return false;
            return true;
        }

        /// <summary>
        /// Makes a plain CuiObject bound to the given database and fills it through copyFrom; the
        /// overrides build their own type so that the copyFrom chain reaches their fields.
        /// </summary>
        public virtual CuiObject clone(Database db)
        {
            CuiObject pCopyCuiObj = new CuiObject(db);
            pCopyCuiObj.copyFrom(this, true);
            return pCopyCuiObj;
        }

        /// <summary>
        /// Copies name, value, data, tags, display texts and flags from the source; object-typed
        /// members end up sharing the same references. UID, revision record, database, entity node
        /// and the custom-image flag keep this object's values. Returns false only for a null
        /// source.
        /// </summary>
        public virtual bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (cuiObjSrc == null)
                return false;
            mName = cuiObjSrc.Name;
            mValue = cuiObjSrc.Value;
            mdata = cuiObjSrc.mdata;
            mTag = cuiObjSrc.mTag;
            msNameEx = cuiObjSrc.NameEx;
            mTagEx = cuiObjSrc.TagEx;
            mbIsEnabled = cuiObjSrc.IsEnabled;
            mbIsVisible = cuiObjSrc.IsVisible;
            msDescriptionEx = cuiObjSrc.DescriptionEx;
            mbIsInitialized = cuiObjSrc.mbIsInitialized;
            return true;
        }

        /// <summary>
        /// This lighter copy path carries only Name, Value and data, so flags, tags and texts keep
        /// the new object's defaults.
        /// </summary>
        public virtual CuiObject wclone(Database db)
        {
            CuiObject copycuiObj = new CuiObject(db);
            copycuiObj.wcopyFrom(this);
            return copycuiObj;
        }

        /// <summary>
        /// The source must not be null, because its Name is read on the first line.
        /// </summary>
        public virtual bool wcopyFrom(CuiObject cuiObjSrc)
        {
            mName = cuiObjSrc.Name;
            mValue = cuiObjSrc.Value;
            mdata = cuiObjSrc.mdata;
            return true;
        }

        /// <summary>
        /// The base object accepts no children: adding is ignored, and removing, insert checks and
        /// inserts all report false; MenuPackageParts gives a full implementation of these hooks.
        /// </summary>
        public virtual void AddSubElement(CuiObject subElement, int nIndex = -1)
        {

        }

        public virtual bool RemoveSubElement(CuiObject removeObj)
        {
            return false;
        }

        public virtual bool canInsertCuiObject(CuiObject obj, bool bClone)//增加克隆
        {
            return false;
        }

        public virtual bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            return false;
        }

        public virtual bool removeCuiObject(CuiObject obj)//增加移除功能
        {
            return false;
        }

        public virtual void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }

        public virtual bool isBrother(CuiObject dragObj)
        {
            return false;
        }

        /// <summary>
        /// Returns the prefix plus the first number from 1 upward that matches no element's
        /// PropName, ignoring case under the invariant culture. On each match the number rises and
        /// the scan restarts from the first element, and a full pass with no match ends the loop.
        /// Example: with PropNames "Tab1" and "tab2" and prefix "Tab", Tab1 clashes, Tab2 clashes
        /// ignoring case, and Tab3 is returned. A null or empty prefix returns null, and a null
        /// container returns the prefix plus 1. The foreach casts every element to CuiObject, so
        /// the collection must hold only CuiObject or null entries.
        /// </summary>
        public static string genNewName(System.Collections.IEnumerable container, string strPrefix)
        {
            int nindex = 1;
            bool bfind = true;
            bool bnameconflict = false;

            if (String.IsNullOrEmpty(strPrefix))
            {
                return null;
            }

            string newName = strPrefix + nindex.ToString();

            if (container != null)
            {
                while (bfind)
                {
                    bnameconflict = false;
                    foreach (CuiObject cuiobj in container)
                    {
                        if (cuiobj != null)
                        {
                            // Elements whose PropName is null or empty never block a candidate
                            // name.
                            string strname = cuiobj.PropName;

                            if (!String.IsNullOrEmpty(strname))
                            {
                                if (String.Compare(strname, newName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                {
                                    bnameconflict = true;
                                    nindex++;
                                    newName = strPrefix + nindex.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    if (!bnameconflict)//未冲突，退出逻辑功能
                    {
                        bfind = false;
                    }
                }
            }

            return newName;
        }

        /// <summary>
        /// Builds a paste name from the localized resource "ID_MENU0048", a space and the source
        /// name, and appends a number only when one is needed. With idx 0 the first candidate has
        /// no number; each clash with an element's PropName, ignoring case, raises the counter and
        /// retries with that number appended, restarting the scan. Example, writing the resource
        /// text as P and the source as X: "P X" clashes, so "P X1" is tried, then "P X2". A nonzero
        /// idx starts at that number, for instance "P X3" for idx 3. A null or empty source name
        /// returns null.
        /// </summary>
        public static string genPasteName(System.Collections.IEnumerable container, string strSrcName, int idx = 0)
        {
            if (String.IsNullOrEmpty(strSrcName))
            {
                return null;
            }

            int nindex = idx;
            bool bfind = true;
            bool bnameconflict = false;

            string sPreName = DbResourceUtil.GetString("ID_MENU0048");
            string newName = null;
            if (nindex == 0)
            {
                newName = sPreName + " " + strSrcName;
            }
            else
            {
                newName = sPreName + " " + strSrcName + nindex.ToString();
            }

            if (container != null)
            {
                while (bfind)
                {
                    bnameconflict = false;
                    foreach (CuiObject cuiobj in container)
                    {
                        if (cuiobj != null)
                        {
                            string strNameEX = cuiobj.PropName;

                            if (!String.IsNullOrEmpty(strNameEX))
                            {
                                if (String.Compare(strNameEX, newName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)//存在复制名
                                {
                                    bnameconflict = true;
                                    nindex++;//递增复制一次
                                    newName = sPreName + " " + strSrcName + nindex.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    if (!bnameconflict)//未冲突，退出逻辑功能
                    {
                        bfind = false;
                    }
                }
            }

            return newName;
        }

        /// <summary>
        /// These capability flags drive menus and filtering; subclasses override the ones that
        /// differ, as MenuPackageParts does for IsContainer.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsContainer//容器,可用于删选剔除对象
        {
            get { return false; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool IsSupportCopyCmd//是否支持复制粘贴操作，单实例的不支持，例如：SHORTCUTS
        {
            get { return true; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool IsSupportRenameCmd//是否支持重命名操作，例如：LSP         
        {
            get { return true; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool IsSupportWSCustom//工作空间快捷自定义按钮功能,用于收集支持自定义命令
        {
            get { return false; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsCustomImage//图片为CUI文件内定制标志,大图标
        {
            set { mbCustomImage = value; }
            get { return mbCustomImage; }
        }

        /// <summary>
        /// This is the name the two name generators compare against; it defaults to null, which
        /// they skip.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual string PropName { get; set; } //属性筛选时的显示名字

        [System.ComponentModel.Browsable(false)]
        public virtual System.Collections.IEnumerable Aliass
        {
            get { return null; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual string PropElementID
        {
            get { return null; }
        }

        [System.ComponentModel.Browsable(false)]
        public object CuiObjectEntityNode
        {
            get
            {
                return mEntityNode;
            }
            set
            {
                mEntityNode = value;
            }
        }
        /// <summary>
        /// Stores the payload by reference, and getData returns that same object.
        /// </summary>
        public virtual void setData(object data)
        {
            mdata = null;
            mdata = data;
        }
        public virtual object getData()
        {
            return mdata;
        }

        /// <summary>
        /// The tag is reassigned only when a different reference arrives; either way getTag returns
        /// the argument afterwards.
        /// </summary>
        public virtual void setTag(object tag)
        {
            if (mTag != tag)
            {
                mTag = null;
                mTag = tag;
            }
        }
        public virtual object getTag()
        {
            return mTag;
        }
        /// <summary>
        /// Delegates to the database and gives null when none is attached.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IDatabaseSet DatabaseSetContext
        {
            get
            {
                if (mDatabase != null)
                {
                    return mDatabase.DatabaseSetContext;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Ordered list of child objects with reference-based insert helpers. Reads through the indexer
    /// give null when the index is out of range, while remove(int) passes the index straight to the
    /// list and throws for a bad index.
    /// </summary>
    public class CuiObjectContainer : System.Collections.IEnumerable
    {
        protected System.Collections.Generic.List<CuiObject> mCuiObjList = new System.Collections.Generic.List<CuiObject>();
        public CuiObjectContainer()
        {

        }
        public void add(CuiObject obj)
        {
            mCuiObjList.Add(obj);
        }
        public bool remove(CuiObject obj)
        {
            return mCuiObjList.Remove(obj);
        }

        public void remove(int idx)
        {
            mCuiObjList.RemoveAt(idx);
        }

        public void clear()
        {
            mCuiObjList.Clear();
        }
        public bool contains(CuiObject obj)
        {
            return mCuiObjList.Contains(obj);
        }
        public CuiObject this[int idx]
        {
            get
            {
                if (idx >= 0 && idx < mCuiObjList.Count)
                {
                    return mCuiObjList[idx];
                }
                return null;
            }
        }

        /// <summary>
        /// Linear search from idx for the first entry whose Name equals the given name exactly; idx
        /// must not be negative, because it indexes the list directly.
        /// </summary>
        public CuiObject getAt(string name, int idx)
        {
            for (int i = idx; i < mCuiObjList.Count; i++)
            {
                if (name == mCuiObjList[i].Name)
                {
                    return mCuiObjList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Matches on Name and on the entry's own attribute value. Base CuiObject entries return
        /// null for every attribute, so a call with a null attValue matches any base entry with
        /// that name, while a non-null attValue can only match entries that store attributes, such
        /// as CommonCuiObject.
        /// </summary>
        public CuiObject getAt(string name, string attName, string attValue)
        {
            for (int i = 0; i < mCuiObjList.Count; i++)
            {
                if (name == mCuiObjList[i].Name && mCuiObjList[i].getAttributeValue(attName) == attValue)
                {
                    return mCuiObjList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts relative to a reference located with IndexOf; when the reference is absent,
        /// nothing is inserted and no error is raised, which is why insertCuiObject checks contains
        /// first and appends otherwise.
        /// </summary>
        public void insertAfter(CuiObject objRef, CuiObject objIns)
        {
            int nidx = mCuiObjList.IndexOf(objRef);
            if (nidx >= 0)
            {
                mCuiObjList.Insert(nidx + 1, objIns);
            }
        }

        public void insertBefore(CuiObject objRef, CuiObject objIns)
        {
            int nidx = mCuiObjList.IndexOf(objRef);
            if (nidx >= 0)
            {
                mCuiObjList.Insert(nidx, objIns);
            }
        }

        /// <summary>
        /// Yields entries lazily from the live list, so adding or removing entries while a foreach
        /// over this container runs makes the list's enumerator throw InvalidOperationException.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            foreach (CuiObject cuiobj in mCuiObjList)
            {
                yield return cuiobj;
            }
        }

        public int ChildCount
        {
            get { return mCuiObjList.Count; }
        }
    }

    /// <summary>
    /// Generic object whose attributes live in a dictionary keyed with OrdinalIgnoreCase, so "Name"
    /// and "NAME" refer to the same attribute.
    /// </summary>
    public class CommonCuiObject : CuiObject
    {
        protected System.Collections.Generic.Dictionary<string, string> mAttDict;
        public System.Collections.Generic.Dictionary<string, string> AttDict
        {
            set { mAttDict = value; }
            get { return mAttDict; }
        }
        public CommonCuiObject(Database db)
            : base(db)
        {
            mAttDict = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        }
        public override CuiObject clone(Database db)
        {
            CommonCuiObject copycuiObj = new CommonCuiObject(db);
            copycuiObj.copyFrom(this, true);
            return copycuiObj;
        }

        /// <summary>
        /// After the base copy, every source attribute is added with Dictionary.Add, which throws
        /// ArgumentException for a key already present here, compared ignoring case. clone is
        /// unaffected because its new object starts with an empty dictionary. A source with a null
        /// dictionary copies no attributes and still succeeds. The source must be a
        /// CommonCuiObject, because the result of the as-cast is used directly.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc, bCopySubNode))
            {
                CommonCuiObject cuiSrc = cuiObjSrc as CommonCuiObject;
                if (cuiSrc.AttDict == null)
                {
                    return true;
                }
                foreach (var item in cuiSrc.AttDict)
                {
                    if (item.Key != null)
                    {
                        AttDict.Add(item.Key, item.Value);
                    }
                }
                return true;
            }
            return false;
        }
        public override CuiObject wclone(Database db)
        {
            CommonCuiObject copycuiObj = new CommonCuiObject(db);
            copycuiObj.wcopyFrom(this);
            return copycuiObj;
        }
        /// <summary>
        /// Performs the same attribute transfer as copyFrom, on top of the base copy of name, value
        /// and data.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                CommonCuiObject cuiSrc = cuiObjSrc as CommonCuiObject;
                if (cuiSrc.AttDict == null)
                {
                    return true;
                }
                foreach (var item in cuiSrc.AttDict)
                {
                    if (item.Key != null)
                    {
                        AttDict.Add(item.Key, item.Value);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lookups use the dictionary's case-insensitive comparer; a missing key gives false or
        /// null, and a null name makes the dictionary throw ArgumentNullException.
        /// </summary>
        public override bool hasAttribute(string attName)
        {
            return mAttDict.ContainsKey(attName);
        }
        public override string getAttributeValue(string attName)
        {
            string attValue;
            return mAttDict.TryGetValue(attName, out attValue) ? attValue : null;
        }
        /// <summary>
        /// Adds or overwrites, so unlike copyFrom it does not fail on an existing key.
        /// </summary>
        public override void setAttributeValue(string attName, string attValue)
        {
            mAttDict[attName] = attValue;
        }
    }

    public class ItemCuiObject : CuiObject
    {
        /// <summary>
        /// Names every new item "RibbonItem" and gives it a UID made of the "ID_RBIT_" prefix and
        /// CuiRandom output; copyFrom later replaces both with the source's values.
        /// </summary>
        public ItemCuiObject(Database db)
            : base(db)
        {
            mName = "RibbonItem";
            UID = "ID_RBIT_" + CuiRandom.GetRandom(5, true);
        }

        [System.ComponentModel.Browsable(false)]
        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }
        protected string mText = string.Empty;

        [System.ComponentModel.Browsable(false)]
        public string KeyTip
        {
            get { return mKeyTip; }
            set { mKeyTip = value; }
        }
        protected string mKeyTip = string.Empty;

        [System.ComponentModel.Browsable(false)]
        public string GroupNameEx
        {
            get { return msGroupName; }
            set { msGroupName = value; }
        }
        protected string msGroupName = string.Empty;

        [System.ComponentModel.Browsable(false)]
        public System.Windows.Media.ImageSource ImageEx
        {
            get { return msImage; }
            set { msImage = value; }
        }
        protected System.Windows.Media.ImageSource msImage;

        [System.ComponentModel.Browsable(false)]
        public System.Windows.Media.ImageSource LargeImageEx
        {
            get { return msLargeImage; }
            set { msLargeImage = value; }
        }
        protected System.Windows.Media.ImageSource msLargeImage;

        [System.ComponentModel.Browsable(false)]
        public int Size
        {
            get { return mnSize; }
            set { mnSize = value; }
        }
        protected int mnSize;

        [System.ComponentModel.Browsable(false)]
        public bool ShowImage
        {
            get { return mbShowImage; }
            set { mbShowImage = value; }
        }
        protected bool mbShowImage = true;

        [System.ComponentModel.Browsable(false)]
        public bool ShowText
        {
            get { return mbShowText; }
            set { mbShowText = value; }
        }
        protected bool mbShowText = true;

        [System.ComponentModel.Browsable(false)]
        public bool IsToolTipEnabled
        {
            get { return mbIsToolTipEnabled; }
            set { mbIsToolTipEnabled = value; }
        }
        protected bool mbIsToolTipEnabled = true;

        public override CuiObject clone(Database db)
        {
            ItemCuiObject copycuiObj = new ItemCuiObject(db);
            copycuiObj.copyFrom(this, true);
            return copycuiObj;
        }

        /// <summary>
        /// Runs the base copy first, then requires an ItemCuiObject source; for any other type it
        /// returns false after the base fields have already been copied. Copying the UID gives a
        /// clone the same identity as its source, so compare can succeed between them. Image and
        /// other reference members are shared with the source.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (cuiObjSrc == null)
            {
                return false;
            }

            if (base.copyFrom(cuiObjSrc, bCopySubNode))
            {
                ItemCuiObject itemobj = cuiObjSrc as ItemCuiObject;
                if (itemobj == null)
                {
                    return false;
                }
                UID = itemobj.UID;
                GroupNameEx = itemobj.GroupNameEx;
                ImageEx = itemobj.ImageEx;
                LargeImageEx = itemobj.LargeImageEx;
                ShowImage = itemobj.ShowImage;
                ShowText = itemobj.ShowText;
                IsToolTipEnabled = itemobj.IsToolTipEnabled;
                Size = itemobj.Size;
                Text = itemobj.Text;
                KeyTip = itemobj.KeyTip;
                return true;
            }
            return false;
        }
    }
    public class CommandItemCuiObject : ItemCuiObject
    {
        /// <summary>
        /// The ItemCuiObject constructor runs first, so the name and UID it assigns are immediately
        /// replaced by the command-item values here.
        /// </summary>
        public CommandItemCuiObject(Database db) : base(db)
        {
            mName = "RibbonCommandItem";
            UID = "ID_RBCMDIT_" + CuiRandom.GetRandom(5, true);
        }

        [System.ComponentModel.Browsable(false)]
        public System.Windows.Input.ICommand CommandHandler
        {
            get { return mCommandHandler; }
            set { mCommandHandler = value; }
        }
        protected System.Windows.Input.ICommand mCommandHandler;

        [System.ComponentModel.Browsable(false)]
        public object CommandParameter
        {
            get { return mCommandParameter; }
            set { mCommandParameter = value; }
        }
        protected object mCommandParameter;

        /// <summary>
        /// IsCheckable, IsChecked and IsActive all start true.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsCheckable
        {
            get { return mbIsCheckable; }
            set { mbIsCheckable = value; }
        }
        protected bool mbIsCheckable = true;

        [System.ComponentModel.Browsable(false)]
        public bool IsChecked
        {
            get { return mbIsChecked; }
            set { mbIsChecked = value; }
        }
        protected bool mbIsChecked = true;

        [System.ComponentModel.Browsable(false)]
        public bool IsActive
        {
            get { return mbIsActive; }
            set { mbIsActive = value; }
        }
        protected bool mbIsActive = true;

        public override CuiObject clone(Database db)
        {
            CommandItemCuiObject copycuiObj = new CommandItemCuiObject(db);
            copycuiObj.copyFrom(this, true);
            return copycuiObj;
        }
        /// <summary>
        /// Chains through ItemCuiObject.copyFrom, so the source must be a CommandItemCuiObject to
        /// pass both type checks; the handler and parameter objects are shared with the source.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (cuiObjSrc == null)
            {
                return false;
            }

            if (base.copyFrom(cuiObjSrc, bCopySubNode))
            {
                CommandItemCuiObject itemobj = cuiObjSrc as CommandItemCuiObject;
                if (itemobj == null)
                {
                    return false;
                }
                CommandParameter = itemobj.CommandParameter;
                CommandHandler = itemobj.CommandHandler;
                IsCheckable = itemobj.IsCheckable;
                IsChecked = itemobj.IsChecked;
                IsActive = itemobj.IsActive;
                return true;
            }
            return false;
        }
    }
    //</CuiHeader>

    //<CuiFilter>
    //<CuiFilerBase>
    public class CuiFiler
    {
        /// <summary>
        /// The filer is a cursor over an XML document: mCurNode is the position that reads take
        /// fields from and that writes append under, and every navigation method below moves it.
        /// </summary>
        protected ZwXML.Document mXmlDocument;
        protected FilerStatus mStatus;
        protected Database mDatabase;
        protected ZwXML.Node mCurNode;

        /// <summary>
        /// With no document, the cursor stays null and Status becomes kNullObjPtr; otherwise Status
        /// keeps the enum's default value.
        /// </summary>
        public CuiFiler(ZwXML.Document destDoc)
        {
            mXmlDocument = destDoc;
            if (null != mXmlDocument)
            {
                mCurNode = mXmlDocument.RootElement;
            }
            else
            {
                mStatus = FilerStatus.kNullObjPtr;
            }
        }

        /// <summary>
        /// Replacing the document does not move the cursor, which can keep pointing into the old
        /// document until rewind or seek runs.
        /// </summary>
        public ZwXML.Document CuiDocument
        {
            set
            {
                mXmlDocument = value;
            }

            get
            {
                return mXmlDocument;
            }
        }

        /// <summary>
        /// Setting this directly is how writers nest their output, as MenuPackageParts.write does
        /// with its root element.
        /// </summary>
        public ZwXML.Node CurrentNode
        {
            set
            {
                mCurNode = value;
            }

            get
            {
                return mCurNode;
            }
        }
        public FilerStatus Status
        {
            get
            {
                return mStatus;
            }
        }

        //定位
        public ZwXML.Node rewind()
        {
            // Resets to the root element, or to null when there is no document, and returns the
            // new position.
            mCurNode = null;
            if (mXmlDocument == null)
            {
                return null;
            }
            mCurNode = mXmlDocument.RootElement;
            return mCurNode;
        }
        /// <summary>
        /// Jumps to whatever selectOneNode returns for the path and assigns it even when it is
        /// null, so a failed lookup drops the current position; CuiReadFiler.queryPath does the
        /// same lookup without moving.
        /// </summary>
        public ZwXML.Node seek(string xmlpath)
        {
            if (mXmlDocument == null)
            {
                return null;
            }
            mCurNode = mXmlDocument.selectOneNode(xmlpath);
            return mCurNode;
        }
        /// <summary>
        /// Moves up to the owner node, assigning null when there is none.
        /// </summary>
        public ZwXML.Node seekOwner()
        {
            if (mCurNode == null)
            {
                return null;
            }
            mCurNode = mCurNode.OwnerNode;
            return mCurNode;
        }
        /// <summary>
        /// Child numbers are 1-based, so 1 selects ChildNodes[0]. A number outside 1 through
        /// ChildCount returns null and leaves the cursor where it was. Example: a node with 3
        /// children accepts 1 to 3, while 0 or 4 return null.
        /// </summary>
        public ZwXML.Node seekChild(int childNumb = 1)
        {
            if (mCurNode == null)
            {
                return null;
            }
            //childNumb对应子节点index是index-1
            if (1 <= childNumb && childNumb <= mCurNode.ChildCount)
            {
                mCurNode = mCurNode.ChildNodes[childNumb - 1];
                return mCurNode;
            }
            return null;
        }
        /// <summary>
        /// Sibling steps stop at the ends: with no next or previous sibling they return null and
        /// keep the cursor on the current node, which lets loops such as the one in
        /// MenuPackageParts.read end cleanly.
        /// </summary>
        public ZwXML.Node nextNode()
        {
            if (mCurNode == null)
            {
                return null;
            }
            if (mCurNode.NextNode == null)
            {
                return null;
            }
            mCurNode = mCurNode.NextNode;
            return mCurNode;
        }
        public ZwXML.Node prevNode()
        {
            if (mCurNode == null)
            {
                return null;
            }
            if (mCurNode.PrevNode == null)
            {
                return null;
            }
            mCurNode = mCurNode.PrevNode;
            return mCurNode;
        }
    }
    //</CuiFilerBase>

    //<CuiReadFiler>
    public class CuiReadFiler : CuiFiler
    {
        public CuiReadFiler(ZwXML.Document destDoc)
            : base(destDoc)
        {
        }

        /// <summary>
        /// Looks up a node without changing the cursor, and returns null when there is no document.
        /// </summary>
        public ZwXML.Node queryPath(string xmlpath)
        {
            if (mXmlDocument == null)
            {
                return null;
            }
            return mXmlDocument.selectOneNode(xmlpath);
        }
    }
    //</CuiReadFiler>

    //<CuiWriteFiler>
    public class CuiWriteFiler : CuiFiler
    {
        public CuiWriteFiler(ZwXML.Document destDoc)
            : base(destDoc)
        {
        }
        //创建节点
        public ZwXML.Node createNode(string nodName)
        {
            if (mXmlDocument == null)
            {
                return null;
            }
            return mXmlDocument.createElementNode(nodName);
        }

        /// <summary>
        /// Creates the element and attaches it either at document level or under the current node,
        /// then returns it without moving the cursor; callers that write children into it must set
        /// CurrentNode themselves.
        /// </summary>
        public ZwXML.Node createAndAddNode(string nodName, bool bRootNod = false)
        {
            ZwXML.Node pNewNod = createNode(nodName);
            if (bRootNod)
            {
                addRootNode(pNewNod);
            }
            else
            {
                addNode(pNewNod);
            }
            return pNewNod;
        }

        //添加子节点
        public void addNode(ZwXML.Node nod)
        {
            // Without a current node, the new element is left detached.
            if (mCurNode != null)
            {
                mCurNode.appendNode(nod);
            }
        }

        //添加根节点
        public void addRootNode(ZwXML.Node nod)
        {
            if (mXmlDocument != null)
            {
                mXmlDocument.appendNode(nod);
            }
        }
    }
    //</CuiWriteFiler>
    //</CuiFilter>

    //<CuiCoreWork>
    //<MenuPackageParts>
    public class MenuPackageParts : CuiObject
    {
        /// <summary>
        /// Stays null until init, read, AddSubElement, insertCuiObject or a copy creates it;
        /// isPartDataExist and addPartData return false while it is null.
        /// </summary>
        protected CuiObjectContainer mPartDatas = null;
        public System.Collections.IEnumerable PartDatas
        {
            get { return mPartDatas; }
        }

        public override bool IsContainer//容器,可用于删选剔除对象
        {
            get { return true; }
        }

        /// <summary>
        /// Default part file names; init creates one PartData for each entry, in this order, 19 in
        /// all.
        /// </summary>
        protected string[] partDataInitValue = new string[]{
                    "/Header.cui",
                    "/WorkspaceRoot.cui",
                    "/MenuGroup.cui",
                    "/AcceleratorRoot.cui",
                    "/OverrideRoot.cui",
                    "/MouseButtonRoot.cui",
                    "/PopMenuRoot.cui",
                    "/ToolbarRoot.cui",
                    "/DoubleClickRoot.cui",
                    "/QuickPropertiesRoot.cui",
                    "/RolloverTooltipRoot.cui",
                    "/RibbonRoot.cui",
                    "/QuickAccessToolbarRoot.cui",
                    "/ScreenMenuRoot.cui",
                    "/ImageMenuRoot.cui",
                    "/TabletMenuRoot.cui",
                    "/DigitizerButtonRoot.cui",
                    "/LSPFiles.cui",
                    "/Menu_Package_Info.xml"
                            };

        public MenuPackageParts(Database db)
            : base(db)
        {
            mName = "MenuPackageParts";
        }

        /// <summary>
        /// Fills in the default parts only when no container exists yet, so a second call, or a
        /// call after read, changes nothing. Each part receives its timestamp from PartData.init
        /// before its name is set.
        /// </summary>
        public void init()
        {//初始化
            if (mPartDatas == null)
            {
                mPartDatas = new CuiObjectContainer();

                if (partDataInitValue == null)
                {
                    return;
                }

                foreach (var item in partDataInitValue)
                {
                    PartData part = new PartData(this.Database);
                    part.init();
                    part.PartData_Name = item;
                    mPartDatas.add(part);
                }
            }
        }

        //<MenuPackageParts Read>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // Reads the document root as this object and each child element as a PartData. The
            // cursor goes to the root, base.read takes the root's name and value, and seekChild(1)
            // steps to the first child; with no child, the filer status is returned and the
            // existing parts stay untouched. The container is replaced only after the first part
            // reads successfully, which discards any default parts from init.
            FilerStatus rs = FilerStatus.kOk;
            ZwXML.Node pNode = filer.rewind();
            if ((rs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return rs;
            }

            pNode = filer.seekChild(1);
            if (pNode == null)
            {
                return filer.Status;
            }

            //第一个节点解析
            PartData pdata = new PartData(this.Database);
            rs = pdata.read(filer, cc);
            if (rs != FilerStatus.kOk)
            {
                return rs;
            }
            //创建
            mPartDatas = new CuiObjectContainer();
            mPartDatas.add(pdata);

            //后续节点因为存在一致性 使用循环
            while ((pNode = filer.nextNode()) != null)
            {
                // nextNode has moved the cursor to the next sibling, and PartData.read reads
                // attributes at that position; a failed part stops the loop, keeps the parts read
                // so far and returns its status.
                pdata = new PartData(this.Database);
                rs = pdata.read(filer, cc);
                if (rs != FilerStatus.kOk)
                {
                    break;
                }
                mPartDatas.add(pdata);
            }
            return rs;
        }
        //</MenuPackageParts Read>

        //<MenuPackageParts Write>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            //MenuPackageParts
            ZwXML.Node root = filer.createAndAddNode("MenuPackageParts", true);
            // Making the new root the current node is what places every PartData element under it,
            // because PartData.write appends under the cursor.
            filer.CurrentNode = root;
            //写出Children
            FilerStatus rs = FilerStatus.kOk;

            if (mPartDatas != null)
            {
                foreach (CuiObject item in mPartDatas)
                {
                    if (item != null)
                    {
                        // Each write overwrites rs, so the returned status is that of the last
                        // non-null part, and an earlier failure does not stop later writes.
                        rs = item.write(filer);
                    }
                }
            }
            return rs;
        }
        //</MenuPackageParts Write>

        public override CuiObject clone(Database db)
        {
            MenuPackageParts cuiobj = new MenuPackageParts(db);
            if (cuiobj == null)
            {
                return null;
            }
            cuiobj.copyFrom(this, true);
            return cuiobj;
        }

        /// <summary>
        /// The base fields are copied first. The parts are then rebuilt as clones bound to this
        /// object's database, but only when bCopySubNode is true and the source has a container;
        /// otherwise this object's existing parts stay as they were. The source must be a
        /// MenuPackageParts, since the result of its cast is read directly.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc, true))
            {
                return false;
            }
            MenuPackageParts cSrc = cuiObjSrc as MenuPackageParts;
            if (cSrc.mPartDatas != null & bCopySubNode)
            {
                mPartDatas = new CuiObjectContainer();
                foreach (CuiObject item in cSrc.mPartDatas)
                {
                    if (item != null)
                    {
                        CuiObject newitem = item.clone(this.Database);
                        if (newitem != null)
                        {
                            mPartDatas.add(newitem);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts only PartData, and ignores null or an index below -1. An index of -1, or one at
        /// or past the count, appends; any other index inserts in front of the part currently at
        /// that position. Example: with parts A, B, C, index 1 gives A, new, B, C, and index 5
        /// gives A, B, C, new. No revision change is recorded here.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            //检查有效性 null子元素无效 索引小于-1无效 如果添加对象不是PartData无效
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (!(subElement is PartData))
            {
                return;
            }

            if (mPartDatas == null)
            {
                mPartDatas = new CuiObjectContainer();
            }

            //处理PartData 如果大于现有的分段数补到末尾
            if (nIndex >= mPartDatas.ChildCount || nIndex == -1)//-1 追加末尾
            {
                mPartDatas.add(subElement);
            }
            else
            {
                mPartDatas.insertBefore(mPartDatas[nIndex], subElement);
            }
        }
        /// <summary>
        /// Removes by list equality and reports whether anything was removed; removeCuiObject adds
        /// the revision change that this method does not record.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj == null)
            {
                return false;
            }
            if (mPartDatas == null)
            {
                return false;
            }

            if (mPartDatas.contains(removeObj))
            {
                mPartDatas.remove(removeObj);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only objects whose Name is exactly "PartData" may be inserted. A PartData gets that name
        /// from read, which copies the element name, or from copyFrom; its constructor and init
        /// leave Name empty.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)//增加克隆
        {
            if (obj == null || obj.Name != "PartData")
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// With bClone, the object is cloned into this database and the original stays where it
        /// was. Otherwise the same instance is first removed from this container, which does
        /// nothing if it is not here, and then re-inserted. It goes before or after objRef
        /// according to bForward, or at the end when objRef is not in the container. Example: with
        /// parts A, B, C, moving C before A without cloning gives C, A, B; moving A relative to
        /// itself appends it, because A is gone once removed. The change is then recorded as a user
        /// revision.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true
            , CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mPartDatas == null)
            {
                mPartDatas = new CuiObjectContainer();
            }

            CuiObject objInsert = null;
            if (bClone)//来自命令栏/剪切板的复制
            {
                objInsert = obj.clone(this.Database);
            }
            else//内部拖放
            {
                mPartDatas.remove(obj);//先从原位置移除
                objInsert = obj;
            }

            if (mPartDatas.contains(objRef))
            {
                if (bForward)   //插前
                {
                    mPartDatas.insertBefore(objRef, objInsert);
                }
                else
                {
                    mPartDatas.insertAfter(objRef, objInsert);
                }
            }
            else//不包含参考对象时追加末尾
            {
                mPartDatas.add(objInsert);
            }

            ChangeModifiedRev(true);
            return true;
        }
        /// <summary>
        /// Records a user revision only when something was actually removed.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)//增加移除功能
        {
            if (this.RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares ignoring case under the current culture, unlike the invariant comparison in the
        /// name generators, and returns false for an empty name or before the container exists. The
        /// foreach casts every entry to PartData.
        /// </summary>
        public bool isPartDataExist(string strPartDataName)
        {
            if (String.IsNullOrEmpty(strPartDataName)
                || mPartDatas == null)
            {
                return false;
            }

            foreach (PartData partdata in mPartDatas)
            {
                if (partdata != null
                    && !String.IsNullOrEmpty(partdata.PartData_Name)
                    && partdata.PartData_Name.Equals(strPartDataName, StringComparison.CurrentCultureIgnoreCase))//不区分大小写
                {
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Requires an existing container, so init or read must run first. The new part is
        /// timestamped and appended at the end even when isPartDataExist would report the same
        /// name.
        /// </summary>
        public bool addPartData(string strPartDataName)
        {
            if (String.IsNullOrEmpty(strPartDataName)
                || mPartDatas == null)
            {
                return false;
            }

            PartData newPartData = new PartData(this.Database);
            newPartData.init();
            newPartData.PartData_Name = strPartDataName;
            this.AddSubElement(newPartData);
            return true;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }

    }

    //</MenuPackageParts>

    ///<PartData=================================================================
    public class PartData : CuiObject
    {
        /// <summary>
        /// PartData_Name holds a part file name such as "/Header.cui", and PartData_Modified holds
        /// timestamp text that is either set by init or read from the file.
        /// </summary>
        protected string mPartData_Name;
        protected string mPartData_Modified;

        public string PartData_Name
        {
            set { mPartData_Name = value; }
            get { return mPartData_Name; }
        }
        public string PartData_Modified
        {
            set { mPartData_Modified = value; }
            get { return mPartData_Modified; }
        }

        public PartData(Database db)
            : base(db)
        {

        }
        public void init()
        {//初始化
            // The "s" format gives a sortable local timestamp: year, month and day, a T, then
            // hours, minutes and seconds, with no time-zone offset.
            mPartData_Modified = System.DateTime.Now.ToString("s");
        }

        //<PartData Read>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // The cursor must already sit on the PartData element; base.read copies the element
            // name into Name, and the two attributes fill the part's fields.
            FilerStatus rs = FilerStatus.kOk;
            if ((rs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return rs;
            }

            ZwXML.Node parentN = filer.CurrentNode;
            if (parentN == null)
            {
                return filer.Status;
            }

            PartData_Name = parentN.getAttribute("PartData_Name");
            PartData_Modified = parentN.getAttribute("PartData_Modified");

            return rs;
        }
        //</PartData Read>

        //<PartData Write>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            //PartData
            ZwXML.Node root = filer.createAndAddNode("PartData", false);
            // Attributes are written only when set, so a part that never received a timestamp
            // produces an element without PartData_Modified.
            if (PartData_Name != null)
                root.setAttribute("PartData_Name", null, PartData_Name);
            if (PartData_Modified != null)
                root.setAttribute("PartData_Modified", null, PartData_Modified);
            return filer.Status;
        }
        //</PartData Write>
        public override CuiObject clone(Database db)
        {
            PartData cuiobj = new PartData(db);
            if (cuiobj == null)
            {
                return null;
            }
            cuiobj.copyFrom(this, true);
            return cuiobj;
        }

        /// <summary>
        /// Copies the name and the original timestamp, so a clone keeps its source's modification
        /// time instead of taking a new one; the source must be a PartData.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc, true))
            {
                return false;
            }
            PartData cSrc = cuiObjSrc as PartData;

            mPartData_Name = cSrc.mPartData_Name;
            mPartData_Modified = cSrc.mPartData_Modified;

            return true;
        }
    }
    //</PartData=================================================================
    //</CuiCoreWork>
}
