/*
 * Represents a tooltip reference as a ToolTip element with two optional string attributes,
 * EnableHelp and HelpTopic, and no content. read copies both attributes as text without
 * interpreting them. write emits each attribute only when it is non-null, then returns the filer
 * to the owning Macro node. copyFrom copies both strings after the base copy.
 */
using ZwXML;

namespace RaltaRen {
    /// <summary>
    /// ToolTip类，气泡提示类
    /// </summary>
    public class ToolTip : CuiObject {
        public ToolTip(Database db) : base(db) {
            mName = "ToolTip";
        }

        protected string mEnableHelp = null;

        protected string mHelpTopic = null;

        public string EnableHelp {
            get { return mEnableHelp; }
            set { mEnableHelp = value; }
        }

        public string HelpTopic {
            get { return mHelpTopic; }
            set { mHelpTopic = value; }
        }


        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc = null) {
            var status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;

            var node = filer.CurrentNode;
            if (null == node) return filer.Status;

            // Both values stay strings; EnableHelp is not parsed as a boolean here.
            EnableHelp = node.getAttribute("EnableHelp");

            HelpTopic = node.getAttribute("HelpTopic");

            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer) {
            var node = filer.createAndAddNode("ToolTip");

            filer.CurrentNode = node;
            if (node != null) {
                string nullnode = null;
                // A null value is left out of the element instead of being written as an empty
                // attribute.
                if (EnableHelp != null) node.setAttribute("EnableHelp", nullnode, EnableHelp);
                if (HelpTopic != null) node.setAttribute("HelpTopic", nullnode, HelpTopic);
            }

            //恢复到父节点
            filer.seekOwner();
            return filer.Status;
        }

        public override CuiObject clone(Database db) {
            if (null == db) return null;
            var cuiObj = new ToolTip(db);
            cuiObj.copyFrom(this);
            return cuiObj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true) {
            if (!base.copyFrom(cuiObjSrc)) return false;
            var ToolTip = cuiObjSrc as ToolTip;
            EnableHelp = ToolTip.EnableHelp;
            HelpTopic = ToolTip.HelpTopic;
            return true;
        }
    }
}
