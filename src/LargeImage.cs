using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [LargeImage].
    /// </summary>
    public class LargeImage : CuiObject
    {
        /// <summary>
        /// This specifies the path to the bitmap file used to represent the menu macro. 
        /// </summary>
        public string LargeImageName
        {
            // The image path lives in the base mValue, so it shares storage with the base Value.
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// constructor 
        /// <param name="db">Database Reference.</param>
        ///  </summary>
        public LargeImage(Database db) : base(db)
        {
            // The element name is fixed to "LargeImage" and is used on write.
            mName = "LargeImage";
        }

        /// <summary>
        /// Load Data From XML Node in the Folder file .
        /// <param name="filer">Folder file.</param>
        /// <param name="cc">Folder ConvertContext.</param>
        /// <returns> FilerStatus of read. </returns>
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

            // Without a current node the name is left unchanged and the filer status is returned.
            Node xNode = filer.CurrentNode;
            if (xNode == null)
            {
                return filer.Status;
            }
            // Only the Name attribute is read. The element's text content is ignored.
            LargeImageName = xNode.getAttribute("Name");

            return filer.Status;
        }

        /// <summary>
        /// Write Data to XML Node in the Folder file 
        /// <param name="filer">Folder file.</param>
        /// <returns> FilerStatus of write. </returns>
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The element is always written, and it is left empty when LargeImageName is null.
            Node xNode = filer.createAndAddNode("LargeImage");
            filer.CurrentNode = xNode;
            if (xNode != null)
            {
                string xNamesapce = null;
                if (LargeImageName != null)
                {
                    xNode.setAttribute("Name", xNamesapce, LargeImageName);
                }
            }
            // Return to the owner so later siblings are not nested under this element.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Clone a copy of LargeImage from database
        /// <param name="db">Database</param>
        /// <returns> CuiObject reference of LargeImage</returns>
        /// </summary>
        public override CuiObject clone(Database db)
        {
            // With no target database null is returned and nothing is copied.
            if (db == null)
            {
                return null;
            }
            LargeImage pLargeImage = new LargeImage(db);
            pLargeImage.copyFrom(this);
            return pLargeImage;
        }

        /// <summary>
        /// Copy a copy of LargeImage from database
        /// <param name="cuiObjSrc">LargeImage.</param>
        /// <param name="bCopySubNode">Whether to copy sub node/element</param>
        /// <returns> True,copy success. other,copy fail.</returns>
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            LargeImage pLargeImage = cuiObjSrc as LargeImage;
            LargeImageName = pLargeImage.LargeImageName;
            return true;
        }

        /// <summary>
        /// Clone a copy of LargeImage from database
        /// <param name="db">Database</param>
        /// <returns> CuiObject reference of LargeImage</returns>
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            // This copies the same name as clone does, so any difference between the two comes
            // only from the base wcopyFrom.
            LargeImage pLargeImage = new LargeImage(db);
            pLargeImage.wcopyFrom(this);
            return pLargeImage;
        }

        /// <summary>
        /// Copy a copy of LargeImage from database
        /// <param name="cuiObjSrc">LargeImage.</param>
        /// <returns> True,copy success. other,copy fail.</returns>
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }
            LargeImage pLargeImage = cuiObjSrc as LargeImage;
            LargeImageName = pLargeImage.LargeImageName;
            return true;
        }
    }
}
