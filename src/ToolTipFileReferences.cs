/*
 * Represents a ToolTipFileReferences element that wraps at most one ContentSources child. read
 * checks its own node name, then requires the first child node to be a ContentSources element and
 * hands it to a new child object. write nests that child under a new element and returns the filer
 * to the parent. clone and copyFrom deep-copy the child into the target Database.
 */
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [ToolTipFileReferences].
    /// </summary>
    public class ToolTipFileReferences : CuiObject
    {
        /// <summary>
        /// UI File Element [ContentSources].
        /// </summary>
        protected ContentSources mContentSources;

        public ContentSources ContentSources
        {
            get { return mContentSources; }
            set { mContentSources = value; }
        }

        public ToolTipFileReferences(Database db) : base(db)
        {
            mName = "ToolTipFileReferences";
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus ret = FilerStatus.kOk;

            // save base info
            ret = base.read(filer, cc);
            if (ret != FilerStatus.kOk)
            {
                return ret;
            }
            Node xNode = filer.CurrentNode;
            if (xNode == null)
            {
                return ret;
            }
            if (xNode.Name != "ToolTipFileReferences")
            {
                return FilerStatus.kWrongObjectType;
            }
            // save child info
            Node xChildNode = filer.seekChild(1);
            // Having no children is not an error: the base read status is returned and the child
            // stays null.
            if (xChildNode == null)
            {
                return ret;
            }
            // Only the first child is examined; any other name there fails with kWrongObjectType,
            // and later siblings are never read.
            if (xChildNode.Name != "ContentSources")
            {
                return FilerStatus.kWrongObjectType;
            }
            mContentSources = new ContentSources(this.Database);
            ret = mContentSources.read(filer, cc);
            // seekOwner returns the filer from the child to this element whether or not the child
            // read succeeded; the child's status is what is returned.
            filer.seekOwner();
            return ret;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node xNode = filer.createAndAddNode("ToolTipFileReferences");
            // Making the new node current places the ContentSources element inside this one.
            filer.CurrentNode = xNode;
            FilerStatus ret = FilerStatus.kOk;
            if (mContentSources != null)
            {
                ret = mContentSources.write(filer);
            }
            // Returning to the parent after the child write lets the caller add its next sibling
            // at its own level.
            filer.seekOwner();
            return ret;
        }

        public override CuiObject clone(Database db)
        {
            ToolTipFileReferences pToolTipFileReferences = new ToolTipFileReferences(db);
            if (pToolTipFileReferences != null)
            { 
                pToolTipFileReferences.copyFrom(this);
                return pToolTipFileReferences;
            }
            return null;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            ToolTipFileReferences pToolTipFileReferences = cuiObjSrc as ToolTipFileReferences;
            // The child is cloned into this object's Database; a null source child leaves any
            // child already here untouched.
            if (pToolTipFileReferences.mContentSources != null)
            {
                mContentSources = pToolTipFileReferences.mContentSources.clone(this.Database) as ContentSources;
            }
            return true;
        }
    }
}
