/*
 * Represents a ToolPaletteGroup element: an xlate flag and a UID stored as attributes, and the
 * group's text stored as element content. read and write map these to and from the XML node.
 * copyFrom keeps the source UID, while wclone and wcopyFrom make a copy that gets a newly
 * generated UID.
 */
using System;
using ZwXML;

namespace RaltaRen
{
    public class ToolPaletteGroup:CuiObject
    {
        protected bool mbXlate;
        public bool xlate
        {
            get { return mbXlate; }
            set { mbXlate = value; }
        }

        /// <summary>
        /// Maps to the base mValue field, which read fills from the element content and write emits
        /// as content.
        /// </summary>
        public string AbcText
        {
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="db">所属数据库对象</param>
        public ToolPaletteGroup(Database db) : base(db)
        {
            mName = "ToolPaletteGroup";
        }

        /// <summary>
        /// 新增节点初始化
        /// </summary>
        public void init()
        {
            mbXlate = false;
            // Builds the UID from the ID_TP_GROUP_ prefix plus the text returned by
            // CuiRandom.GetRandom(5, true).
            mUID = "ID_TP_GROUP_" + CuiRandom.GetRandom(5, true);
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

            Node currNode = filer.CurrentNode;
            if (currNode == null)
            {
                return filer.Status;
            }
             
            // Boolean.Parse accepts only true or false, in any case, and throws FormatException on
            // other text. A missing attribute reads as false.
            xlate = Boolean.Parse(currNode.getAttribute("xlate", "false"));

            UID = currNode.getAttribute("UID", null);
            mValue = currNode.Content;
            return filer.Status;
        }

        /// <summary>
        /// 向cui中写元素
        /// </summary>
        /// <param name="filer">对象</param>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("ToolPaletteGroup", false);
            // Written in lower case, for example "true", which Boolean.Parse in read accepts.
            node.setAttribute("xlate", null, xlate.ToString().ToLower());
            if (UID != null)
            {
                node.setAttribute("UID", null, UID);
            }
            if (Value != null)
            {
                node.Content = Value;
                
            }
            filer.CurrentNode = node;

            // Returns the filer to the parent so the next write becomes a sibling of this element.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            var obj = new ToolPaletteGroup(db);
            obj.copyFrom(this, true);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc, true))
            {
                var group = cuiObjSrc as ToolPaletteGroup;
                xlate = group.xlate;
                // The UID is carried over unchanged, so a copyFrom copy carries the same
                // identifier as its source.
                UID = group.UID;
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            var obj = new ToolPaletteGroup(db);
            obj.wcopyFrom(this);
            return obj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                var group = cuiObjSrc as ToolPaletteGroup;
                xlate = group.xlate;
                // The weak copy takes the flag but generates a new UID with the same prefix, so
                // the copy and the source do not share an identifier.
                UID = "ID_TP_GROUP_" + CuiRandom.GetRandom(5, true);
                return true;
            }
            return false;
        }
    }
}
