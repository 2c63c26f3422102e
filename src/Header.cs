/*
 * Represents the Header element, which owns an optional FileReferences child and an optional
 * CommonConfiguration child. read walks the child nodes in document order, handing each recognised
 * name to a new child object, and returns to this element with seekOwner when done. write nests
 * whichever children exist under a new Header element. init creates only the CommonConfiguration
 * child, so a default header writes no FileReferences. clone and copyFrom deep-copy both children
 * into the target Database.
 */
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [Header].
    /// </summary>
    public class Header : CuiObject
    {
        /// <summary>
        /// UI File Element [FileReferences].
        /// </summary>
        protected FileReferences mFileReferences;

        /// <summary>
        /// UI File Element [CommonConfiguration].
        /// </summary>
        protected CommonConfiguration mCommonConfiguration;

        public FileReferences FileReferences
        {
            get { return mFileReferences; }
            set { mFileReferences = value; }
        }

        public CommonConfiguration CommonConfiguration
        {
            get { return mCommonConfiguration; }
            set { mCommonConfiguration = value; }
        }

        public Header(Database db) : base(db)
        {
            mName = "Header";
        }

        public void init()
        {
            mCommonConfiguration = new CommonConfiguration(this.Database);
            mCommonConfiguration.init();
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
            if (xNode.Name != "Header")
            {
                return FilerStatus.kWrongObjectType;
            }
            // save all child info
            Node xChildNode = filer.seekChild(1);
            // An empty Header leaves both children as they were and returns the filer status.
            if (xChildNode == null)
            {
                return filer.Status;
            }
            // Unrecognised child names are skipped; a repeated name replaces the earlier child
            // with the later one.
            while ((xChildNode) != null)
            {
                if (xChildNode.Name == "FileReferences")
                {
                    mFileReferences = new FileReferences(this.Database);
                    ret = mFileReferences.read(filer, cc);
                    if (ret != FilerStatus.kOk)
                    {
                        // A failing child returns its status at once, before the seekOwner call
                        // below.
                        return ret;
                    }
                }
                else if (xChildNode.Name == "CommonConfiguration")
                {
                    mCommonConfiguration = new CommonConfiguration(this.Database);
                    ret = mCommonConfiguration.read(filer, cc);
                    if (ret != FilerStatus.kOk)
                    {
                        return ret;
                    }
                }
                xChildNode = filer.nextNode();
            }
            // seekOwner brings the filer back from the children to this element, and the filer
            // status rather than ret is returned.
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node xNode = filer.createAndAddNode("Header");

            // Making the new node current places both children inside the Header element.
            filer.CurrentNode = xNode;
            FilerStatus ret = FilerStatus.kOk;
            // FileReferences is always written before CommonConfiguration, whatever order they
            // were read in.
            if (mFileReferences != null)
            {
                ret = mFileReferences.write(filer);
            }
            if (mCommonConfiguration != null)
            {
                ret = mCommonConfiguration.write(filer);
            }
            // Returning to the parent lets the caller write its next sibling at its own level.
            filer.seekOwner();
            return ret;
        }

        public override CuiObject clone(Database db)
        {
            Header pHeader = new Header(db);
            if (pHeader != null)
            {
                pHeader.copyFrom(this);
                return pHeader;
            }
            return null;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            Header pHeader = cuiObjSrc as Header;
            // Children are cloned into this object's Database; a child that is null in the source
            // leaves the target's own child untouched.
            if (pHeader.mFileReferences != null)
            {
                mFileReferences = pHeader.mFileReferences.clone(this.Database) as FileReferences;
            }
            if (pHeader.mCommonConfiguration != null)
            {
                mCommonConfiguration = pHeader.mCommonConfiguration.clone(this.Database) as CommonConfiguration;
            }
            return true;
        }
    }
}
