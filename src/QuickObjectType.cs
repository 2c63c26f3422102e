/*
 * Describes one object type in the quick-property tree. A type has a revision, a Name, a
 * class-name string kept in the base Value, an optional QuickProperties block and an optional
 * Subtypes block. It also has HasSubtypes and SubtypeGUID attributes kept as raw strings. Subtypes
 * holds further QuickObjectType elements, so read and write recurse through nested types to any
 * depth. Each level hands the filer to the next and climbs back with seekOwner. clone copies
 * everything into a target Database, and wclone does the same but gives SubtypeGUID a new value at
 * every level.
 */
using System;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// 快捷对象类型节点类
    /// </summary>
    public class QuickObjectType : CuiObject
    {
        /// <summary>
        /// 是否有 子类
        /// </summary>
        protected string mHasSubtypes;
        /// <summary>
        /// 类型名
        /// </summary>
        protected Name mTypeName;
      
        /// <summary>
        /// 属性节点
        /// </summary>
        protected QuickProperties mQuickProperties;

        /// <summary>
        /// 二级菜单节点
        /// </summary>
        protected Subtypes mSubtypes;

        /// <summary>
        /// 二级菜单GUID
        /// </summary>
        protected string mSubtypeGUID;

        /// <summary>
        /// 是否有 子类
        /// </summary>
        public string HasSubtypes
        {
            get
            {
                return this.mHasSubtypes;
            }
            set
            {
                this.mHasSubtypes = value;
            }
        }

        /// <summary>
        /// 类型名
        /// </summary>
        public Name TypeName
        {
            get
            {
                return this.mTypeName;
            }
            set
            {
                this.mTypeName = value;
            }
        }

        /// <summary>
        /// 对应类名
        /// </summary>
        public string QuickClassName
        {
            get
            {
                return this.Value;
            }
            set
            {
                this.Value = value;
            }
        }

        /// <summary>
        /// 属性节点
        /// </summary>
        public QuickProperties QuickProperties
        {
            get
            {
                return this.mQuickProperties;
            }
            set
            {
                this.mQuickProperties = value;
            }
        }

        /// <summary>
        ///二级菜单节点
        /// </summary>
        public Subtypes Subtypes
        {
            get
            {
                return this.mSubtypes;
            }
            set
            {
                this.mSubtypes = value;
            }
        }

        /// <summary>
        /// 二级菜单GUID
        /// </summary>
        public string SubtypeGUID
        {
            get
            {
                return this.mSubtypeGUID;
            }
            set
            {
                this.mSubtypeGUID = value;
            }
        }

        /// <summary>
        /// Sets up a new type with an initialised revision and a Name whose ids use the ID_QPTY_NM_
        /// prefix. QuickProperties, Subtypes and both attributes stay null.
        /// </summary>
        public void Init()
        {
            this.ModifiedRev = new ModifiedRev(Database);
            this.ModifiedRev.init();
            this.mTypeName = new Name(Database);
            this.mTypeName.setUIDPrefix("ID_QPTY_NM_");
            this.mTypeName.init();
            this.mName = "QuickObjectType";
        }
        /// <summary>
        /// Leaves all sub-objects null; call Init or read before relying on them.
        /// </summary>
        public QuickObjectType(Database db) : base(db) { }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            ZwXML.Node currentNode = filer.CurrentNode;
            if (currentNode == null)
            {
                return filer.Status;
            }
           
            // Both attributes are read unconditionally, unlike in QuickObjectProperty. A missing
            // attribute sets the field to null, replacing any earlier value, and write will then
            // omit it.
            this.HasSubtypes = currentNode.getAttribute("HasSubtypes", null);
            this.SubtypeGUID = currentNode.getAttribute("SubtypeGUID", null);

            // With no child elements, the method returns here with only the two attributes
            // updated.
            ZwXML.Node mechildNode = filer.seekChild(1);
            if (mechildNode == null)
            {
                return filer.Status;
            }
            // Dispatches on the five known element names and skips any other, so element order in
            // the file does not matter.
            while (mechildNode != null)
            {
                if (mechildNode.Name == "ModifiedRev")
                {
                    ModifiedRev mmodifiedRev = new ModifiedRev(Database);
                    mmodifiedRev.read(filer,cc);
                    this.ModifiedRev = mmodifiedRev;
                }
                else if (mechildNode.Name == "Name")
                {
                    Name mname = new Name(Database);
                    mname.read(filer,cc);
                    this.TypeName = mname;
                }
                else if (mechildNode.Name == "QuickClassName")
                {
                    // The element's text becomes the class name. No child read is called, so the
                    // filer stays on this node and nextNode moves past it.
                    this.mValue = mechildNode.Content;
                }
                else if (mechildNode.Name == "QuickProperties")
                {
                    QuickProperties mquickProperties = new QuickProperties(Database);
                    mquickProperties.read(filer, cc);
                    this.QuickProperties = mquickProperties;
                }
                else if (mechildNode.Name == "Subtypes")
                {
                    // This is the recursion point: Subtypes reads its own QuickObjectType
                    // children, each of which may hold another Subtypes.
                    Subtypes msubtypes = new Subtypes(Database);
                    msubtypes.read(filer, cc);
                    this.Subtypes = msubtypes;
                }
                mechildNode = filer.nextNode();
            }
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node mechildNode = filer.createAndAddNode("QuickObjectType", false);
            // Null attributes are omitted, matching read, which turns absent attributes back into
            // null.
            if (this.HasSubtypes != null)
            {
                mechildNode.setAttribute("HasSubtypes", null ,this.HasSubtypes);
            }
            if (this.SubtypeGUID != null)
            {
                mechildNode.setAttribute("SubtypeGUID", null,this.SubtypeGUID);
            }
            filer.CurrentNode = mechildNode;
            // A revision element is always emitted, created empty when missing.
            if (this.ModifiedRev == null)
            {
                this.mModifiedRev = new ModifiedRev(Database);
            }
            if (this.ModifiedRev != null)
            {
                this.ModifiedRev.write(filer);
            }
            if (this.TypeName != null)
            {
                this.TypeName.write(filer);
            }
            // The class name is written as its own child element. The filer enters it, then
            // seekOwner returns at once to this type element, so QuickProperties and Subtypes
            // follow as siblings of it.
            if (this.Value != null)
            {
                ZwXML.Node mclassNamechildNode = filer.createAndAddNode("QuickClassName", false);
                mclassNamechildNode.Content = this.Value;
                filer.CurrentNode = mclassNamechildNode;
                filer.seekOwner();
            }
            if (this.QuickProperties != null)
            {
                this.QuickProperties.write(filer);
            }
            if (this.Subtypes != null)
            {
                this.Subtypes.write(filer);
            }
            // Climbs back to the parent, which may itself be a Subtypes element one level up.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            QuickObjectType mobj = new QuickObjectType(db);
            mobj.copyFrom(this);
            return mobj;
        }

        /// <summary>
        /// HasSubtypes and SubtypeGUID are copied as they are, nulls included. Value and the
        /// sub-objects are copied only when the source's are non-null, so a null there keeps this
        /// object's own value.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                QuickObjectType srcQuickObjectType = cuiObjSrc as QuickObjectType;
                this.HasSubtypes = srcQuickObjectType.HasSubtypes;
                this.SubtypeGUID = srcQuickObjectType.SubtypeGUID;
                if (srcQuickObjectType.ModifiedRev != null)
                {
                    this.ModifiedRev = srcQuickObjectType.ModifiedRev.clone(Database) as ModifiedRev;
                }
                if (srcQuickObjectType.TypeName != null)
                {
                    this.TypeName = srcQuickObjectType.TypeName.clone(Database) as Name;
                }
                if (srcQuickObjectType.Value != null)
                {
                    this.Value = srcQuickObjectType.Value;
                }
                if (srcQuickObjectType.QuickProperties != null)
                {
                    this.QuickProperties = srcQuickObjectType.QuickProperties.clone(Database) as QuickProperties;
                }
                if (srcQuickObjectType.Subtypes != null)
                {
                    this.Subtypes = srcQuickObjectType.Subtypes.clone(Database) as Subtypes;
                }

                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            QuickObjectType mobj = new QuickObjectType(db);
            mobj.wcopyFrom(this);
            return mobj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                QuickObjectType srcQuickObjectType = cuiObjSrc as QuickObjectType;
                this.HasSubtypes = srcQuickObjectType.HasSubtypes;
                // Replaced by a new GUID regardless of the source. Each wclone of a type therefore
                // gets its own SubtypeGUID, including nested types copied through Subtypes.wclone
                // below.
                this.SubtypeGUID = System.Guid.NewGuid().ToString();
                if (srcQuickObjectType.ModifiedRev != null)
                {
                    this.ModifiedRev = srcQuickObjectType.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                if (srcQuickObjectType.TypeName != null)
                {
                    this.TypeName = srcQuickObjectType.TypeName.wclone(Database) as Name;
                }
                if (srcQuickObjectType.Value != null)
                {
                    this.Value = srcQuickObjectType.Value;
                }
                if (srcQuickObjectType.QuickProperties != null)
                {
                    this.QuickProperties = srcQuickObjectType.QuickProperties.wclone(Database) as QuickProperties;
                }
                       
                if (srcQuickObjectType.Subtypes != null)
                {
                    this.Subtypes = srcQuickObjectType.Subtypes.wclone(Database) as Subtypes;
                }
                return true;
            }
            return false;
        }
    }
}
