/*
 * Carries a help text (AbcText over the base Value) with an xlate flag and a UID, serialized as a
 * HelpString element whose attributes are xlate and UID and whose content is the text. It follows
 * the same pattern as CLICommand except for the "ID_MM_HS_" UID prefix. init and wcopyFrom both
 * mint a UID with that prefix, while copyFrom carries the source UID over unchanged. write leaves
 * the filer on the parent node so that the owning Macro can go on writing its next child.
 */
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// HelpString类，信息提示类
    /// </summary>
    public class HelpString : CuiObject
    {
        public HelpString(Database db) : base(db)
        {
            mName = "HelpString";
        }

        /// <summary>
        /// xlate属性
        /// </summary>
        public bool xlate { get { return mxlate; } set { mxlate = value; } }

        public string AbcText
        {
            get { return Value; }
            set { Value = value; }
        }

        protected bool mxlate = true;

        /// <summary>
        /// Macro.init calls this for a freshly built help entry. It restores xlate to true and
        /// assigns a new prefixed UID with a suffix from CuiRandom.GetRandom(5, true).
        /// </summary>
        public void init()
        {
            mxlate = true;
            mUID = "ID_MM_HS_" + CuiRandom.GetRandom(5, true);
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc = null)
        {
            var status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;
            var node = filer.CurrentNode;
            if (null == node) return filer.Status;
            // An absent attribute reads as "true"; any text that TryParse rejects leaves mxlate
            // false.
            bool.TryParse(node.getAttribute("xlate", "true"), out mxlate);
            UID = node.getAttribute("UID");
            //获取string类型的Content
            mValue = node.Content;
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            var node = filer.createAndAddNode("HelpString");
            filer.CurrentNode = node;
            if (node != null)
            {
                string nullnode = null;
                node.setAttribute("xlate", nullnode, xlate.ToString().ToLower());
                if (UID != null) node.setAttribute("UID", nullnode, UID);
                if (Value != null)
                    node.Content = Value;
            }

            //恢复到父节点
            filer.seekOwner();
            return filer.Status;
        }

        public override CuiObject clone(Database db)
        {
            if (null == db) return null;
            var cuiObj = new HelpString(db);
            cuiObj.copyFrom(this);
            return cuiObj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc)) return false;
            var HelpString = cuiObjSrc as HelpString;
            xlate = HelpString.xlate;
            UID = HelpString.UID;
            return true;
        }

        public override CuiObject wclone(Database db)
        {
            var cuiObj = new HelpString(db);
            cuiObj.wcopyFrom(this);
            return cuiObj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc)) return false;
            var HelpString = cuiObjSrc as HelpString;
            xlate = HelpString.xlate;
            // Unlike copyFrom, this path gives the copy its own newly built UID instead of the
            // source's UID.
            UID = "ID_MM_HS_" + CuiRandom.GetRandom(5, true);
            return true;
        }
    }
}
