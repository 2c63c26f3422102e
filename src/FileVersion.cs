/*
 * Holds the four version parts of a FileVersion element as strings and maps them to and from
 * same-named XML attributes. read copies the attributes straight into the properties after
 * checking the node name. write emits only the parts that are not null. init fills fixed defaults
 * for a newly created section, and copyFrom copies the four strings across.
 */
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [FileVersion].
    /// </summary>
    public class FileVersion : CuiObject
    {
        /// <summary>
        /// UI File Element.
        /// <comment> MajorVersion is the element of FileVersion.</comment>
        /// </summary>
        protected string mMajorVersion;

        /// <summary>
        /// UI File Element.
        /// <comment> MinorVersion is the element of FileVersion.</comment>
        /// </summary>
        protected string mMinorVersion;

        /// <summary>
        /// UI File Element.
        /// <comment> IncrementalVersion is the element of FileVersion.</comment>
        /// </summary>
        protected string mIncrementalVersion;

        /// <summary>
        /// UI File Element.
        /// <comment> UserVersion is the element of FileVersion.</comment>
        /// </summary>
        protected string mUserVersion;

        public string MajorVersion
        {
            get { return mMajorVersion; }
            set { mMajorVersion = value; }
        }

        public string MinorVersion
        {
            get { return mMinorVersion; }
            set { mMinorVersion = value; }
        }

        public string IncrementalVersion
        {
            get { return mIncrementalVersion; }
            set { mIncrementalVersion = value; }
        }

        public string UserVersion
        {
            get { return mUserVersion; }
            set { mUserVersion = value; }
        }

        public FileVersion(Database db) : base(db)
        {
            mName = "FileVersion";
        }

        /// <summary>
        /// Each part gets a fixed default string, for example the major part becomes the text 18
        /// and the others the text 1; CustSection.init calls this when building a new section.
        /// </summary>
        public void init()
        {
            mMajorVersion = 18.ToString();
            mMinorVersion = 1.ToString();
            mIncrementalVersion = 1.ToString();
            mUserVersion = 1.ToString();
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
            // A node with another name is rejected before any attribute is read, so the properties
            // keep their earlier values.
            if (xNode.Name != "FileVersion")
            {
                return FilerStatus.kWrongObjectType;
            }
            // Values are taken as text with no parsing or range check, so any string in the file,
            // non-numeric ones included, comes back out of write unchanged.
            MajorVersion = xNode.getAttribute("MajorVersion");
            MinorVersion = xNode.getAttribute("MinorVersion");
            IncrementalVersion = xNode.getAttribute("IncrementalVersion");
            UserVersion = xNode.getAttribute("UserVersion");

            return ret;
        }

        /// <summary>
        /// Only attributes are set here, so the new node is not made current and no seekOwner call
        /// follows.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node xNode = filer.createAndAddNode("FileVersion");
            // A null part is left out of the element rather than written as an empty attribute.
            if (MajorVersion != null)
            {
                xNode.setAttribute("MajorVersion", null, MajorVersion);
            }
            if (MinorVersion != null)
            {
                xNode.setAttribute("MinorVersion", null, MinorVersion);
            }
            if (IncrementalVersion != null)
            {
                xNode.setAttribute("IncrementalVersion",null, IncrementalVersion);
            }
            if (UserVersion != null)
            {
                xNode.setAttribute("UserVersion", null, UserVersion);
            }          

            // The filer's own status is returned, since setting attributes yields no status of its
            // own.
            return filer.Status;
        }

        public override CuiObject clone(Database db)
        { 
            FileVersion pFileVersion = new FileVersion(db);
            if (pFileVersion != null)
            {
                pFileVersion.copyFrom(this);
                return pFileVersion;
            }
            return null;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            // A plain copy of the four strings; there are no child objects to clone.
            FileVersion pFileVersion = cuiObjSrc as FileVersion;
            MajorVersion = pFileVersion.MajorVersion;
            MinorVersion = pFileVersion.MinorVersion;
            IncrementalVersion = pFileVersion.IncrementalVersion;
            UserVersion = pFileVersion.UserVersion;
            return true;
        }
    }
}
