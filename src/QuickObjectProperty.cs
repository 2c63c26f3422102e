/*
 * Holds one quick-property entry and maps it to and from a QuickObjectProperty XML element. The
 * entry has a Dispid string, a Guid string, a CompareByGuid flag, a revision and a Name object.
 * Init fills a new entry with defaults. read rebuilds an entry from the filer's current node and
 * its ModifiedRev and Name children, and write emits the same shape back, so the two must agree on
 * attribute and element names. clone/copyFrom deep-copy into a given Database, and
 * wclone/wcopyFrom copy the same way but give the copy a fresh Guid.
 */
using System;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// 快捷对象属性节点类
    /// </summary>
    public class QuickObjectProperty : CuiObject
    {
        /// <summary>
        /// 属性ID
        /// </summary>
        protected string mDispid;

        /// <summary>
        /// 唯一属性标识
        /// </summary>
        protected string mGuid;

       /// <summary>
       /// 按照属性guid作为属性匹配的条件
       /// </summary>
        protected bool mCompareByGuid;

        /// <summary>
        /// 属性名
        /// </summary>
        protected Name mPropertyName;

        /// <summary>
        /// 属性ID
        /// </summary>
        public string Dispid
        {
            get
            {
                return this.mDispid;
            }
            set
            {
                this.mDispid = value;
            }
        }

        /// <summary>
        /// 唯一属性标识
        /// </summary>
        public string Guid
        {
            get
            {
                return this.mGuid;
            }
            set
            {
                this.mGuid = value;
            }
        }

        /// <summary>
        /// 按照属性guid作为属性匹配的条件
        /// </summary>
        public bool CompareByGuid
        {
            get
            {
                return this.mCompareByGuid;
            }
            set
            {
                this.mCompareByGuid = value;
            }
        }

        /// <summary>
        /// 属性名
        /// </summary>
        public Name PropertyName
        {
            get
            {
                return this.mPropertyName;
            }
            set
            {
                this.mPropertyName = value;
            }
        }

        /// <summary>
        /// Leaves ModifiedRev and the name object null; call Init for a brand-new entry, or read to
        /// load one from XML.
        /// </summary>
        public QuickObjectProperty(Database db) : base(db) { }

        /// <summary>
        /// Gives a new entry a revision of 24.0 and a Name whose ids use the ID_QP_NM_ prefix. It
        /// sets mName to QuickObjectProperty, the same string QuickProperties.canInsertCuiObject
        /// accepts.
        /// </summary>
        public void Init()
        {
            this.ModifiedRev = new ModifiedRev(Database);
            this.ModifiedRev.init();
            this.ModifiedRev.MajorVersion = 24;
            this.ModifiedRev.MinorVersion = 0;
            this.mPropertyName = new Name(Database);
            this.mPropertyName.setUIDPrefix("ID_QP_NM_");
            this.mPropertyName.init();
            this.mName = "QuickObjectProperty";
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // The base read runs first, and any status other than kOk stops here before a field of
            // this class is touched.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            ZwXML.Node currentNode = filer.CurrentNode;
            if (currentNode == null)
            {
                return filer.Status;
            }

            // Dispid and Guid are assigned only when the attribute is present, so a missing
            // attribute keeps the value already held instead of setting it to null.
            if (currentNode.getAttribute("Dispid", null) != null)
            {
                this.Dispid = currentNode.getAttribute("Dispid", null);
            }

            if (currentNode.getAttribute("Guid", null) != null)
            {
                this.Guid = currentNode.getAttribute("Guid", null);
            }
            // A missing attribute falls back to "false". A value TryParse rejects, such as "yes",
            // also leaves the flag false.
            bool.TryParse(currentNode.getAttribute("CompareByGuid", "false"),out this.mCompareByGuid);
            // seekChild moves the filer onto the first child element. With no children the method
            // returns here, leaving the revision and name as they were.
            ZwXML.Node mechildNode = filer.seekChild(1);
            if (mechildNode == null)
            {
                return filer.Status;
            }
            // Each known child is read while the filer sits on it, then nextNode steps to the next
            // sibling. Unknown element names are skipped, and a later duplicate ModifiedRev or
            // Name replaces an earlier one.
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
                    this.PropertyName = mname;
                }
                mechildNode = filer.nextNode();
            }
            // Moves the filer back up to this element so the caller carries on at its own level.
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Creates the element under the filer's current node; attributes are set on it before
            // the filer descends into it.
            ZwXML.Node mechildNode = filer.createAndAddNode("QuickObjectProperty", false);
            // A null Dispid or Guid produces no attribute, which read then treats as absent.
            if (this.Dispid != null)
            {
                mechildNode.setAttribute("Dispid", null, this.Dispid.ToString());
            }
            if (this.Guid != null)
            {
                mechildNode.setAttribute("Guid", null, this.Guid.ToString());
            }
            // bool.ToString gives True or False; lower-casing writes true or false.
            mechildNode.setAttribute("CompareByGuid", null, this.CompareByGuid.ToString().ToLower());
            filer.CurrentNode = mechildNode;
            // A ModifiedRev child is always written; when none was set, a fresh one is created
            // without calling init.
            if (this.ModifiedRev == null)
            {
                this.mModifiedRev = new ModifiedRev(Database);
            }
            if (this.ModifiedRev != null)
            {
                this.ModifiedRev.write(filer);
            }
            if (this.PropertyName != null)
            {
                this.PropertyName.write(filer);
            }
            // Returns the filer to the parent so the next sibling is written beside this element,
            // not inside it.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            QuickObjectProperty mobj = new QuickObjectProperty(db);
            mobj.copyFrom(this);
            return mobj;
        }

        /// <summary>
        /// The source must be a QuickObjectProperty for the cast to yield an object. The revision
        /// and name are cloned into this object's Database rather than shared, and are replaced
        /// only when the source has them.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                QuickObjectProperty srcQuickObjectProperty = cuiObjSrc as QuickObjectProperty;
                this.Dispid = srcQuickObjectProperty.Dispid;
                this.Guid = srcQuickObjectProperty.Guid;
                this.CompareByGuid = srcQuickObjectProperty.CompareByGuid;
                if (srcQuickObjectProperty.ModifiedRev != null)
                {
                    this.ModifiedRev = srcQuickObjectProperty.ModifiedRev.clone(Database) as ModifiedRev;
                }
                if (srcQuickObjectProperty.PropertyName != null)
                {
                    this.PropertyName = srcQuickObjectProperty.PropertyName.clone(Database) as Name;
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            QuickObjectProperty mobj = new QuickObjectProperty(db);
            mobj.wcopyFrom(this);
            return mobj;
        }

        /// <summary>
        /// Works like copyFrom, except sub-objects use wclone and Guid gets a value from
        /// System.Guid.NewGuid. The copy therefore never carries the source's Guid, even when that
        /// was null.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                QuickObjectProperty srcQuickObjectProperty = cuiObjSrc as QuickObjectProperty;
                this.Dispid = srcQuickObjectProperty.Dispid;
                this.Guid = System.Guid.NewGuid().ToString();
                this.CompareByGuid = srcQuickObjectProperty.CompareByGuid;
                if (srcQuickObjectProperty.ModifiedRev != null)
                {
                    this.ModifiedRev = srcQuickObjectProperty.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                if (srcQuickObjectProperty.PropertyName != null)
                {
                    this.PropertyName = srcQuickObjectProperty.PropertyName.wclone(Database) as Name;
                }
                return true;
            }
            return false;
        }
    }
}
