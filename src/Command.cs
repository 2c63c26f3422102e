/*
 * Holds a macro's command string as the element content of a Command node, with no attributes of
 * its own. NameText is a view over the base Value, and init seeds it with "^C^C" for newly built
 * macros. Copies add nothing beyond the base copy, and MacroGroup.GetMenuMacroByCommandStr matches
 * against this text.
 */
using ZwXML;

namespace RaltaRen {
    public class Command : CuiObject {

        public Command(Database db) : base(db) {
            mName = "Command";
        }

        public string NameText { get { return Value; } set { Value = value; } }

        public void init() {
            NameText = "^C^C";
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc = null) {
            var status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;

            // Command is a leaf: read neither descends into children nor calls seekOwner, so the
            // caller's nextNode continues from this node.
            var node = filer.CurrentNode;
            if (node == null) return filer.Status;

            //获取string类型的Content
            mValue = node.Content;

            return filer.Status;
        }


        public override FilerStatus write(CuiWriteFiler filer) {
            var node = filer.createAndAddNode("Command");

            if (Value != null)
                node.Content = Value;

            // Making the node current and then calling seekOwner leaves the filer on the parent
            // again for the next sibling write.
            filer.CurrentNode = node;

            //恢复到父节点
            filer.seekOwner();
            return filer.Status;
        }

        public override CuiObject clone(Database db) {
            if (null == db) return null;
            Command cuiObj = new Command(db);
            cuiObj.copyFrom(this);
            return cuiObj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true) {
            if (!base.copyFrom(cuiObjSrc)) return false;

            return true;
        }

        public override CuiObject wclone(Database db) {
            if (null == db) return null;
            Command executeCmd = new Command(db);
            executeCmd.wcopyFrom(this);
            return executeCmd;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc) {
            if (!base.wcopyFrom(cuiObjSrc)) return false;

            return true;
        }
    }
}
