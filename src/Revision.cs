/*
 * Stores the three version numbers of a CUI document's Revision element as integers. init gives a
 * newly created element fixed starting values, and read takes the numbers from the element's
 * attributes. write emits them as attributes of a new child element and then returns the filer to
 * the parent. clone and copyFrom copy the three numbers into another Revision.
 */
using System;
using ZwXML;

namespace RaltaRen
{
    public class Revision : CuiObject
    {
        protected int mMajorVersion;//MajorVersion
        public int MajorVersion
        {
            get { return mMajorVersion; }
            set { mMajorVersion = value; }
        }
        protected int mMinorVersion;//MinorVersion
        public int MinorVersion
        {
            get { return mMinorVersion; }
            set { mMinorVersion = value; }
        }
        protected int mUserVersion;
        public int UserVersion
        {
            get { return mUserVersion; }
            set { mUserVersion = value; }
        }

        public Revision(Database db) : base(db)
        {
            mName = "Revision";
        }

        /// <summary>
        /// 新增节点初始化
        /// </summary>
        public void init()
        {
            mMajorVersion = 016;
            mMinorVersion = 002;
            mUserVersion = 0;
        }

        /// <summary>
        /// 从cui中读元素
        /// </summary>
        /// <param name="filer">对象</param>
        /// <param name="cc">转换过程中的上下文对象</param>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus kRt = FilerStatus.kOk;
            if ((kRt = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return kRt;
            }

            // With no current node the fields keep their earlier values and the filer's status is
            // returned.
            var currNode = filer.CurrentNode;
            if (currNode == null)
            {
                return filer.Status;
            }
            // When an attribute is missing, the given default text is parsed instead. int.TryParse
            // sets the field to 0, rather than throwing, when the text is not a valid integer.
            int.TryParse(currNode.getAttribute("MajorVersion", Convert.ToString(0x012)), out mMajorVersion);//try防止默认值出错
            int.TryParse(currNode.getAttribute("MinorVersion", Convert.ToString(0x001)), out mMinorVersion);
            int.TryParse(currNode.getAttribute("UserVersion", Convert.ToString(0x001)), out mUserVersion);
            return filer.Status;
        }

        /// <summary>
        /// 向cui中写元素
        /// </summary>
        /// <param name="filer">对象</param>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            var node = filer.createAndAddNode("Revision", false);
            filer.CurrentNode = node;
            if (node != null)
            {
                // A null prefix writes the attributes with no namespace prefix.
                string strPrefix = null;//防止setAttribute()函数误判有前缀
                node.setAttribute("MajorVersion", strPrefix, MajorVersion.ToString());
                node.setAttribute("MinorVersion", strPrefix, MinorVersion.ToString());
                node.setAttribute("UserVersion", strPrefix, UserVersion.ToString());
            }
            // Moves the filer back to the parent element so the caller's next write adds a sibling
            // rather than a child of Revision.
            filer.seekOwner();
            return filer.Status;
        }

        public override CuiObject clone(Database db)
        {
            // A null Database yields null instead of a copy.
            if (db == null)
            {
                return null;
            }
            var obj = new Revision(db);
            obj.copyFrom(this, true);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // bCopySubNode has no effect because Revision has no child elements. Only the three
            // numbers are copied, and only after the base copy succeeds.
            if (!base.copyFrom(cuiObjSrc, true))
            {
                return false;
            }
            var obj = cuiObjSrc as Revision;
            MajorVersion = obj.MajorVersion;
            MinorVersion = obj.MinorVersion;
            UserVersion = obj.UserVersion;
            return true;
        }
    }
}
