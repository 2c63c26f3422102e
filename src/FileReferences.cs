/*
 * Represents a FileReferences element that wraps at most one ToolTipFileReferences child. read
 * checks its own node name, then requires the first child node to be a ToolTipFileReferences
 * element and hands it to a new child object. write nests that child under a new element and
 * returns the filer to the parent. clone and copyFrom deep-copy the child into the target
 * Database.
 */
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [FileReferences].
    /// </summary>
    public class FileReferences : CuiObject
    {
        /// <summary>
        /// UI File Element [ToolTipFileReferences].
        /// </summary>
        protected ToolTipFileReferences mToolTipFileReferences;

        public ToolTipFileReferences ToolTipFileReferences
        {
            get { return mToolTipFileReferences; }
            set { mToolTipFileReferences = value; }
        }

        public FileReferences(Database db) : base(db)
        {
            mName = "FileReferences";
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
            if (xNode.Name != "FileReferences")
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
            if (xChildNode.Name != "ToolTipFileReferences")
            {
                return FilerStatus.kWrongObjectType;
            }
            mToolTipFileReferences = new ToolTipFileReferences(this.Database);
            ret = mToolTipFileReferences.read(filer, cc);
            // seekOwner returns the filer from the child to this element and runs whether or not
            // the child read succeeded; the child's status is what is returned.
            filer.seekOwner();
            return ret;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node xNode = filer.createAndAddNode("FileReferences");
            // Making the new node current places the child's element inside this one.
            filer.CurrentNode = xNode;
            FilerStatus ret = FilerStatus.kOk;
            if (mToolTipFileReferences != null)
            {
                ret = mToolTipFileReferences.write(filer);
            }
            // Returning the filer to the parent after the child write lets the caller add its next
            // sibling at the right level.
            filer.seekOwner();
            return ret;
        }

        public override CuiObject clone(Database db)
        {
            FileReferences pFileReferences = new FileReferences(db);
            if (pFileReferences != null)
            {
                pFileReferences.copyFrom(this);
                return pFileReferences;
            }
            return null;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            FileReferences pFileReferences = cuiObjSrc as FileReferences;
            // The child is cloned into this object's Database; a null source child leaves any
            // child already here untouched.
            if (pFileReferences.mToolTipFileReferences != null)
            {
                mToolTipFileReferences = pFileReferences.mToolTipFileReferences.clone(this.Database) as ToolTipFileReferences;
            }
            return true;
        }
    }
}
