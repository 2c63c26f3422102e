/*
 * Represents a SmallImage element whose only data, the Name attribute, is kept in the base
 * object's value and exposed as SmallImageName. read copies the attribute from the current node.
 * write adds a SmallImage element, sets the attribute when it is not null and returns the filer to
 * the parent. clone and wclone both build a new object in the given Database and fill it through
 * copyFrom and wcopyFrom respectively.
 */
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [SmallImage].
    /// </summary>
    public class SmallImage : CuiObject
    {
        /// <summary>
        /// This specifies the path to the bitmap file used to represent the menu macro. 
        /// </summary>
        public string SmallImageName
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public SmallImage(Database db) : base(db)
        {
            mName = "SmallImage";
        }

        /// <summary>
        /// Load Data From XML Node in the Folder file .
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // save status
            FilerStatus ret = FilerStatus.kOk;

            // save base info
            ret = base.read(filer, cc);
            if (FilerStatus.kOk != ret)
            {
                return ret;
            }

            // There is no node name check, so the Name attribute of whatever node is current is
            // taken.
            Node xNode = filer.CurrentNode;
            if (xNode == null)
            {
                return filer.Status;
            }
            SmallImageName = xNode.getAttribute("Name");

            return filer.Status;
        }

        /// <summary>
        /// Write Data to XML Node in the Folder file 
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node xNode = filer.createAndAddNode("SmallImage");
            // The new node is made current while its attribute is set, and seekOwner afterwards
            // returns the filer to the parent element for the caller's next sibling.
            filer.CurrentNode = xNode;
            if (xNode != null)
            {
                string xmlnsNamespace = null;
                // A null name leaves the element without a Name attribute rather than with an
                // empty one.
                if (SmallImageName != null)
                {
                    xNode.setAttribute("Name", xmlnsNamespace, SmallImageName);
                }
            }
            filer.seekOwner();
            return filer.Status;
        }

        public override CuiObject clone(Database db)
        {
            // A null Database gives a null clone rather than an object with no owning Database.
            if (db == null)
            {
                return null;
            }
            SmallImage pSmallImage = new SmallImage(db);
            pSmallImage.copyFrom(this);
            return pSmallImage;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            // The same name is copied here and in wcopyFrom; the two paths differ only in what
            // base.copyFrom and base.wcopyFrom do.
            SmallImage pSmallImage = cuiObjSrc as SmallImage;
            SmallImageName = pSmallImage.SmallImageName;
            return true;
        }

        public override CuiObject wclone(Database db)
        {
            // As in clone, a null Database yields null instead of a new object.
            if (db == null)
            {
                return null;
            }
            SmallImage pSmallImage = new SmallImage(db);
            pSmallImage.wcopyFrom(this);
            return pSmallImage;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }
            SmallImage pSmallImage = cuiObjSrc as SmallImage;
            SmallImageName = pSmallImage.SmallImageName;
            return true;
        }
    }
}
