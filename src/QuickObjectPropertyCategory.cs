/*
 * Represents one named category of quick properties, serialised as a QuickObjectPropertyCategory
 * XML element. A category has an integer CategoryId, a revision, a Name and an optional
 * QuickProperties block holding its entries. read fills the fields from an attribute and child
 * elements, and write emits them in a fixed order. Both pass the nested QuickProperties block to
 * its own read and write, so a category carries its entries as a subtree. clone and wclone copy
 * that whole subtree into a target Database.
 */
using System;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// 快捷对象属性分类节点类
    /// </summary>
    public class QuickObjectPropertyCategory : CuiObject
    {
        /// <summary>
        /// 分类ID, 必须是连续的，且在从0开始
        /// </summary>
        protected int mCategoryId = 0;

        /// <summary>
        /// 分类名
        /// </summary>
        protected Name mCatogoryName;

        /// <summary>
        /// 属性节点
        /// </summary>
        protected QuickProperties mQuickProperties;

        /// <summary>
        /// 分类ID,必须是连续的，且在从0开始
        /// </summary>
        public int CategoryId
        {
            get
            {
                return this.mCategoryId;
            }
            set
            {
                this.mCategoryId = value;
            }
        }

        /// <summary>
        /// 分类名
        /// </summary>
        public Name CatogoryName
        {
            get
            {
                return this.mCatogoryName;
            }
            set
            {
                this.mCatogoryName = value;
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
        /// Leaves the revision, name and QuickProperties null until Init, read or the setters fill
        /// them.
        /// </summary>
        public QuickObjectPropertyCategory(Database db) : base(db) { }

        /// <summary>
        /// Unlike QuickObjectProperty.Init, this sets no revision numbers, and QuickProperties
        /// stays null. mName is the string QuickProperties.canInsertCuiObject checks for.
        /// </summary>
        public void Init()
        {
            this.ModifiedRev = new ModifiedRev(Database);
            this.ModifiedRev.init();
            this.mCatogoryName = new Name(Database);
            this.mCatogoryName.setUIDPrefix("ID_QPCA_NM_");
            this.mCatogoryName.init();
            this.mName = "QuickObjectPropertyCategory";
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // Any failure in the base read is returned as-is before the category's attribute or
            // children are looked at.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            ZwXML.Node currentNode = filer.CurrentNode;
            if (currentNode == null)
            {
                return filer.Status;
            }
            // A missing attribute defaults to 0. Text TryParse rejects also gives 0, for example
            // "abc", or "3000000000" because it is beyond int range.
            int.TryParse(currentNode.getAttribute("CategoryId", Convert.ToString(0)), out this.mCategoryId);
            // With no child elements, the method returns here with only CategoryId updated.
            ZwXML.Node mechildNode = filer.seekChild(1);
            if (mechildNode == null)
            {
                return filer.Status;
            }
            // Dispatches on element name. ModifiedRev, Name and QuickProperties each get a fresh
            // object that reads itself, other names are skipped, and a repeated element replaces
            // the earlier one.
            while (mechildNode != null)
            {
                if (mechildNode.Name == "ModifiedRev")
                {
                    ModifiedRev mmodifiedRev = new ModifiedRev(Database);
                    mmodifiedRev.read(filer, cc);
                    this.ModifiedRev = mmodifiedRev;
                }
                else if (mechildNode.Name == "Name")
                {
                    Name mname = new Name(Database);
                    mname.read(filer, cc);
                    this.CatogoryName = mname;
                }
                else if (mechildNode.Name == "QuickProperties")
                {
                    // The nested block reads its own category and property children, so a category
                    // can contain further categories.
                    QuickProperties mquickProperties = new QuickProperties(Database);
                    mquickProperties.read(filer, cc);
                    this.QuickProperties = mquickProperties;
                }
                mechildNode = filer.nextNode();
            }
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node mechildNode = filer.createAndAddNode("QuickObjectPropertyCategory", false);
            // CategoryId is always written, 0 included, so read gets the same number back.
            mechildNode.setAttribute("CategoryId",null ,this.CategoryId.ToString());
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
            if (this.CatogoryName != null)
            {
                this.CatogoryName.write(filer);
            }
            // Children are written in the order ModifiedRev, Name, QuickProperties; read accepts
            // them in any order.
            if (this.QuickProperties != null)
            {
                this.QuickProperties.write(filer);
            }
            // Climbs back to the parent so later siblings are not nested inside this category.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            QuickObjectPropertyCategory mobj = new QuickObjectPropertyCategory(db);
            mobj.copyFrom(this);
            return mobj;
        }

        /// <summary>
        /// Copies CategoryId and deep-clones each sub-object into this Database. A null sub-object
        /// in the source leaves this object's own one in place.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                QuickObjectPropertyCategory srcQuickObjectPropertyCategory = cuiObjSrc as QuickObjectPropertyCategory;
                this.CategoryId = srcQuickObjectPropertyCategory.CategoryId;
                if (srcQuickObjectPropertyCategory.ModifiedRev != null)
                {
                    this.ModifiedRev = srcQuickObjectPropertyCategory.ModifiedRev.clone(Database) as ModifiedRev;
                }
                if (srcQuickObjectPropertyCategory.CatogoryName != null)
                {
                    this.CatogoryName = srcQuickObjectPropertyCategory.CatogoryName.clone(Database) as Name;
                }
                if (srcQuickObjectPropertyCategory.QuickProperties != null)
                {
                    this.QuickProperties = srcQuickObjectPropertyCategory.QuickProperties.clone(Database) as QuickProperties;
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            QuickObjectPropertyCategory mobj = new QuickObjectPropertyCategory(db);
            mobj.wcopyFrom(this);
            return mobj;
        }

        /// <summary>
        /// Keeps the same CategoryId and regenerates no identifier itself. Nested
        /// QuickObjectProperty entries get new Guids through their own wcopyFrom, reached via
        /// QuickProperties.wclone.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                QuickObjectPropertyCategory srcQuickObjectPropertyCategory = cuiObjSrc as QuickObjectPropertyCategory;
                this.CategoryId = srcQuickObjectPropertyCategory.CategoryId;
                if (srcQuickObjectPropertyCategory.ModifiedRev != null)
                {
                    this.ModifiedRev = srcQuickObjectPropertyCategory.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                if (srcQuickObjectPropertyCategory.CatogoryName != null)
                {
                    this.CatogoryName = srcQuickObjectPropertyCategory.CatogoryName.wclone(Database) as Name;
                }
                if (srcQuickObjectPropertyCategory.QuickProperties != null)
                {
                    this.QuickProperties = srcQuickObjectPropertyCategory.QuickProperties.wclone(Database) as QuickProperties;
                }
                return true;
            }
            return false;
        }


    }
}
