/*
 * Stores one tag string as the content of a Tags element; Macro keeps any number of these in its
 * tag container and reads, writes, compares and copies them there. There are no attributes, and
 * both copy paths rely entirely on the base class.
 */
using ZwXML;

namespace RaltaRen {
    /// <summary>
    /// Tags类，标签类，暂无功能
    /// </summary>
    public class Tags : CuiObject {
        public Tags(Database db) : base(db) {
            mName = "Tags";
        }

        /// <summary>
        /// NameText reads and writes mValue directly, while the sibling classes go through Value.
        /// </summary>
        public string NameText { get { return mValue; } set { mValue = value; } }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc = null) {
            var status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;

            var node = filer.CurrentNode;
            if (null == node) return filer.Status;

            NameText = node.Content;
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer) {
            var node = filer.createAndAddNode("Tags");
            if (NameText != null)
                node.Content = NameText;

            // Making the node current and then calling seekOwner leaves the filer on the Macro
            // node for its next child.
            filer.CurrentNode = node;

            //恢复到父节点
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db) {
            var cuiObj = new Tags(db);
            cuiObj.copyFrom(this);
            return cuiObj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true) {
            if (base.copyFrom(cuiObjSrc)) return true;
            return false;
        }

        public override CuiObject wclone(Database db) {
            var cuiObj = new Tags(db);
            cuiObj.wcopyFrom(this);
            return cuiObj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc) {
            if (base.wcopyFrom(cuiObjSrc)) return true;
            return false;
        }
    }
}
