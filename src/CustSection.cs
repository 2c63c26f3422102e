/*
 * Models the root CustSection element, which holds one FileVersion child, one Header child and the
 * xsi and xsd prefix declarations, and moves them between XML and objects. read checks the node
 * name and captures the two declarations. It then walks the child nodes, handing each recognised
 * one to a fresh child object. write emits the element, its declarations and the children in a
 * fixed order. init builds default children for a new section, while clone and copyFrom deep-copy
 * the children into a target Database.
 */
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [CustSection].
    /// </summary>
    public class CustSection : CuiObject
    {
        /// <summary>
        /// UI File Element [FileVersion].
        /// </summary>
        protected FileVersion mFileVersion;

        /// <summary>
        ///  UI File Element [Header].
        /// </summary>
        protected Header mHeader;

        public FileVersion FileVersion
        {
            get { return mFileVersion; }
            set { mFileVersion = value; }
        }

        public Header Header
        {
            get { return mHeader; }
            set { mHeader = value; }
        }

        public string XmlnsXsi
        {
            get { return mXmlnsXsi; }
            set { mXmlnsXsi = value; }
        }

        public string XmlnsXsd
        {
            get { return mXmlnsXsd; }
            set { mXmlnsXsd = value; }
        }

        #region   owner function

        /// <summary>
        /// Both declarations default to the standard XML Schema instance and XML Schema namespace
        /// URIs, so a section built in code still writes them; setting either to null makes write
        /// leave that attribute out.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";//http://www.w3.org/2001/XMLSchema-instance,Xsi
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";//http://www.w3.org/2001/XMLSchema,Xsd

        public CustSection(Database db) : base(db)
        {
            mName = "CustSection";
        }

        /// <summary>
        /// The constructor leaves both children null and write skips null children, so init is what
        /// gives a new section a default FileVersion and Header to write.
        /// </summary>
        public void init()
        {
            mFileVersion = new FileVersion(this.Database);
            mFileVersion.init();
            mHeader = new Header(this.Database);
            mHeader.init();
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
            if (xNode.Name != "CustSection")
            {
                return FilerStatus.kWrongObjectType;
            }
            // The standard URIs are passed as the second argument alongside each attribute name,
            // the same values the fields start with.
            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            // save all child info
            Node xChildNode = filer.seekChild(1);
            while ((xChildNode) != null)
            {
                if (xChildNode.Name == "FileVersion")
                {
                    mFileVersion = new FileVersion(this.Database);
                    ret = mFileVersion.read(filer, cc);
                    if (ret != FilerStatus.kOk)
                    {
                        // A failing child stops the walk and its status becomes the result;
                        // children after it are not read.
                        break;
                    }
                }
                else if (xChildNode.Name == "Header")
                {
                    mHeader = new Header(this.Database);
                    ret = mHeader.read(filer, cc);
                    if (ret != FilerStatus.kOk)
                    {
                        break;
                    }
                }
                xChildNode = filer.nextNode();
            }

            return ret;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node xNode = filer.createAndAddNode("CustSection", true);
            if (mXmlnsXsi != null)
            {
                // Prefix declarations are placed in the reserved xmlns namespace, as XML namespace
                // rules require for xmlns attributes.
                xNode.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/",mXmlnsXsi);
            }
            if (mXmlnsXsd != null)
            {
                xNode.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }

            // Making the new node current lets the child writes add their elements under it.
            filer.CurrentNode = xNode;
            FilerStatus ret = FilerStatus.kOk;
            // FileVersion is always written before Header, whatever order the file had them in.
            if (mFileVersion != null)
            {
                ret = mFileVersion.write(filer);
            }
            if (mHeader != null)
            {
                ret = mHeader.write(filer);
            }
            return ret;
        }

        public override CuiObject clone(Database db)
        {
            CustSection pNewCustSection = new CustSection(db);
            if (pNewCustSection != null)
            {
                pNewCustSection.copyFrom(this);
                return pNewCustSection;
            }
            return null;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            CustSection pNewCustSection = cuiObjSrc as CustSection;
            // Children are cloned into this object's Database rather than shared with the source;
            // a child that is null in the source leaves this object's own child in place.
            if (pNewCustSection.mFileVersion != null)
            {
                mFileVersion = pNewCustSection.mFileVersion.clone(this.Database) as FileVersion;
            }
            if (pNewCustSection.mHeader != null)
            {
                mHeader = pNewCustSection.mHeader.clone(this.Database) as Header;
            }
            // The declarations are copied as they are, null included.
            XmlnsXsi = pNewCustSection.XmlnsXsi;
            XmlnsXsd = pNewCustSection.XmlnsXsd;
            return true;
        }
        #endregion
    }
}
