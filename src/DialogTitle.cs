/*
 * Holds a dialog title's text, a translate flag and a UID, and moves them between an XML CUI node
 * and memory. read fills the fields from the current node's attributes and content, and write
 * emits one DialogTitle element. clone goes through copyFrom and keeps the source UID, while
 * wclone goes through wcopyFrom and gets a newly generated UID. Owners such as ImageMenu create,
 * read and copy titles through these overrides.
 */
using ZwXML;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System;

namespace RaltaRen
{
    /// <summary>
    /// 图形菜单的名称
    /// </summary>
    public class DialogTitle : CuiObject
    {
        // 名称标题是否需要翻译
        public bool xlate
        {
            get { return mxlate; }
            set { mxlate = value; }
        }

        // 名称标题
        public string AbcText
        {
            get { return Value; }
            set { Value = value; }
        }

        /// <summary>
        /// Defaults to true, so a title built without init or read is still flagged for
        /// translation.
        /// </summary>
        protected bool mxlate = true;

        public DialogTitle(Database db)  : base(db)
        {
            mName = "DialogTitle";
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            xlate = true;
            // The UID is "XLS_", then the digits 18 and 1 joined as "181", then the value from
            // CuiRandom.GetRandom(5, true), with "_" between each part, giving "XLS_181_" followed
            // by that value.
            UID = "XLS_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);
            AbcText = null;
        }
        /// <summary>
        /// 读取cui形成内存对象
        /// </summary>
        /// <param name="filer">cui解析器</param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fStatus = FilerStatus.kOk;
            // The base read must succeed first; any other status is passed straight back without
            // touching this object's fields.
            if ((fStatus = base.read(filer, cc)) != FilerStatus.kOk)
                return fStatus;

            // A missing xlate attribute falls back to "true". Convert.ToBoolean accepts "true" or
            // "false" in any letter case and throws FormatException for any other text.
            xlate = Convert.ToBoolean(filer.CurrentNode.getAttribute("xlate", "true"));
            UID = filer.CurrentNode.getAttribute("UID");
            Node node = filer.CurrentNode;
            if (node == null)
                return filer.Status;
            Value = node.Content;
            Node child = filer.seekChild(1);
            if (child == null)
                return filer.Status;
            for (; child != null; child = filer.nextNode())
            {

            }
            // seekOwner steps the filer back out of this element's children, so the owner's loop
            // resumes at this element's level.
            filer.seekOwner();
            return FilerStatus.kOk;
        }
        /// <summary>
        /// 写入cui
        /// </summary>
        /// <param name="filer">cui写入器</param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("DialogTitle");
            // bool.ToString gives "True" or "False", so it is lowered to "true" or "false", the
            // same form read uses as its default.
            node.setAttribute("xlate", null, xlate.ToString().ToLower());
            node.Content = Value;
            // An unset UID is left off the element, not written as an empty attribute.
            if ( UID != null)
            {
                node.setAttribute("UID", null, UID.ToString());
            }
            filer.CurrentNode = node;
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 克隆（对象Editor要编辑的对象要用到）
        /// </summary>
        /// <param name="db">新克隆对象所属的数据库</param>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {
            if (db == null) return null;
            DialogTitle newObj = new DialogTitle(db);
            newObj.copyFrom(this, true);

            return newObj;
        }

        /// <summary>
        /// 拷贝属性
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <param name="bCopySubNode">是否拷贝子节点</param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // cuiObjSrc must be a DialogTitle: the as-cast below yields null for any other type,
            // and the property reads would then throw.
            if (!base.copyFrom(cuiObjSrc, true))
                return false;
            DialogTitle src = cuiObjSrc as DialogTitle;
            //属性拷贝
            xlate = src.xlate;
            // Keeps the source UID, so clone produces an object with the same identity.
            UID = src.UID;
            AbcText = src.AbcText;
          
            return true;
        }

        /// <summary>
        /// 克隆自己（树型面板中要编辑的对象要用到）
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public override CuiObject wclone(Database db)
        {
            if (db == null) return null;
            DialogTitle newObj = new DialogTitle(db);
            newObj.wcopyFrom(this);

            return newObj;
        }

        /// <summary>
        /// 自己拷贝自己属性
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
                return false;
            DialogTitle src = cuiObjSrc as DialogTitle;
            //属性拷贝
            xlate = src.xlate;
            // Unlike copyFrom, this generates a fresh UID in the same "XLS_181_" form as init, so
            // the wclone becomes a separate item.
            UID = "XLS" + "_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);
            AbcText = src.AbcText;
            return true;
        }
    }
}
