/*
 * Models a "Default" element that carries Extension and ContentType attributes and is read from
 * and written to an XML node through the CUI filer classes. read first lets the base class consume
 * the common element data, then takes the two attributes off the current node. write creates a new
 * "Default" node and adds only the attributes whose fields are non-null. clone builds a fresh
 * instance for another Database and fills it through copyFrom.
 */
using ZwXML;

namespace RaltaRen
{
    public class Default : CuiObject
    {
        /// <summary>
        /// Both fields stay null until read or a setter assigns them, and write treats null as
        /// "leave the attribute out".
        /// </summary>
        protected string mExtension;
        protected string mContentType;

        public string Extension { get { return mExtension; } set { mExtension = value; } }

        public string ContentType { get { return mContentType; } set { mContentType = value; } }

        public Default(Database db) : base(db)
        {
            mName = "Default";
        }

        /// <summary>
        /// The base read must succeed before the attributes are taken; any non-kOk status is passed
        /// straight back to the caller.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer,ConvertContext cc)
        {
            FilerStatus _status = FilerStatus.kOk;
            //读取父元素
            _status = base.read(filer, cc);
            if (_status != FilerStatus.kOk)
            {
                return _status;
            }

            //读取属性值
            ZwXML.Node node = filer.CurrentNode;
            // With no current node, the filer's own status is returned and both fields keep their
            // previous values.
            if (node == null)
            {
                return filer.Status;
            }

            // No fallback is given to getAttribute, so whatever it yields for a missing attribute
            // is stored as is.
            this.Extension = node.getAttribute("Extension");
            this.ContentType = node.getAttribute("ContentType");
            return _status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            //1.创建并添加节点
            Node node = filer.createAndAddNode("Default", false);
            // A null field produces no attribute at all instead of an empty one.
            if (this.mExtension != null)
            {
                node.setAttribute("Extension", null, this.Extension);
            }
            if (this.mContentType != null)
            {
                node.setAttribute("ContentType", null, this.ContentType);
            }

            return filer.Status;
        }

        public override CuiObject clone(Database db)
        {
            Default obj = new Default(db);
            if (obj == null)
            {
                return null;
            }
            // true is passed for sub-nodes, though this type copies only its two string fields.
            obj.copyFrom(this, true);
            return obj;
        }

        /// <summary>
        /// The base copy runs first, and a false result stops the copy. The base call relies on its
        /// own default for bCopySubNode.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            Default src = cuiObjSrc as Default;
            this.mExtension = src.mExtension;
            this.mContentType = src.mContentType;
            return true;

        }
    }
}
