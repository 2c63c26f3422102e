/*
 * Models one menu macro: a type attribute plus optional child objects (Revision, ModifiedRev,
 * Tags, ExtendHelpFile, Name, Command, HelpString, images, CLICommand, ToolTip) held in protected
 * fields. init builds a default set of children. read walks the Macro element's children in any
 * order and replaces the matching field, while write emits the non-null children in a fixed order
 * under a new Macro element. compare checks the children pairwise. copyFrom clones each child into
 * the target Database and keeps UIDs, while wcopyFrom uses each child's wclone and gives the Name
 * a new UID.
 */
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen {
    /// <summary>
    /// Macro宏类
    /// </summary>
    public class Macro : CuiObject {
        public Macro(Database db) : base(db) {
            mName = "Macro";
        }

        public string type { get { return mtype; } set { mtype = value; } }

        public Revision Revision {
            get { return mRevision; }
            set { mRevision = value; }
        }

        /// <summary>
        /// Creates an empty container on first access, so enumeration through Tagss never sees
        /// null. The field itself may still be null until then, which write, compare and copyFrom
        /// each check separately.
        /// </summary>
        public System.Collections.IEnumerable Tagss => mTagss ?? (mTagss = new CuiObjectContainer());

        public string ExtendHelpFile { get { return mExtendHelpFile; } set { mExtendHelpFile = value; } }

        public Name MacroName { get { return mMacroName; } set { mMacroName = value; } }

        public Command Command { get { return mCommand; } set { mCommand = value; } }

        public HelpString HelpString { get { return mHelpString; } set { mHelpString = value; } }

        public SmallImage SmallImage { get { return mSmallImage; } set { mSmallImage = value; } }

        public LargeImage LargeImage { get { return mLargeImage; } set { mLargeImage = value; } }

        public CLICommand CLICommand { get { return mCLICommand; } set { mCLICommand = value; } }

        public ToolTip ToolTip { get { return mToolTip; } set { mToolTip = value; } }

        protected string mtype;
        protected Revision mRevision;
        /// <summary>
        /// Holds the Tags children; read appends one per Tags element, so a macro can have several.
        /// </summary>
        protected CuiObjectContainer mTagss;
        protected Name mMacroName;
        protected string mExtendHelpFile;
        protected Command mCommand;
        protected HelpString mHelpString;
        protected SmallImage mSmallImage;
        protected LargeImage mLargeImage;
        protected CLICommand mCLICommand;
        protected ToolTip mToolTip;

        /// <summary>
        /// Builds a default macro: type "Any", a fresh Revision and ModifiedRev, a Name with the
        /// "ID_MM_NM_" UID prefix, a Command seeded by its own init, an empty tag container, and a
        /// HelpString and CLICommand with new UIDs. SmallImage, LargeImage, ToolTip and
        /// ExtendHelpFile stay null, so write omits them until they are set.
        /// </summary>
        public void init() {
            type = "Any";
            Revision = new Revision(Database);
            Revision.init();
			this.ModifiedRev = new ModifiedRev(Database);
			this.ModifiedRev.init();

			MacroName = new Name(Database);
			MacroName.setUIDPrefix("ID_MM_NM_");
			MacroName.init();

			Command = new Command(Database);
            Command.init();

			mTagss = new CuiObjectContainer();
            mHelpString = new HelpString(Database);
			mHelpString.init();

			mCLICommand = new CLICommand(Database);
			mCLICommand.init();
		}

		public override FilerStatus read(CuiReadFiler filer, ConvertContext cc = null) {
            var status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;
            var node = filer.CurrentNode;
            if (null == node) return filer.Status;

            // type is read with no fallback value, unlike xlate in CLICommand.
            type = node.getAttribute("type");
            // Descends to the first child element. If there are no children, the method returns
            // here and skips the seekOwner at the end.
            node = filer.seekChild();
            if (null == node) return filer.Status;
            // Children are matched by element name, so their order in the file does not matter. A
            // later duplicate of Revision, Name and the like replaces the earlier one, while each
            // Tags element is appended. Unrecognised names are simply passed over by nextNode.
            while (null != node) {
                if (node.Name == "Revision") {
                    var newRevision = new Revision(Database);
                    // A failed child read aborts the whole Macro read with that status, before
                    // seekOwner. Fields already assigned stay in place.
                    if ((status = newRevision.read(filer, cc)) != FilerStatus.kOk) return status;
                    Revision = newRevision;
				} else if (node.Name == "ModifiedRev") {
					var modifiedRev = new ModifiedRev(Database);
					if ((status = modifiedRev.read(filer, cc)) != FilerStatus.kOk) return status;
					this.ModifiedRev = modifiedRev;
				} else if (node.Name == "Tags") {
                    var newTags = new Tags(Database);
                    newTags.read(filer, cc);
                    if (mTagss == null) mTagss = new CuiObjectContainer();
                    mTagss.add(newTags);
				} else if (node.Name == "ExtendHelpFile") {
                    // ExtendHelpFile has no class of its own; only the element content is kept.
                    mExtendHelpFile = node.Content;
                } else if (node.Name == "Name") {
                    var newName = new Name(Database);
                    if ((status = newName.read(filer, cc)) != FilerStatus.kOk) return status;
                    MacroName = newName;
                } else if (node.Name == "Command") {
                    var newExecuteCommand = new Command(Database);
                    if ((status = newExecuteCommand.read(filer, cc)) != FilerStatus.kOk) return status;
                    Command = newExecuteCommand;
                } else if (node.Name == "HelpString") {
                    var newHelpString = new HelpString(Database);
                    if ((status = newHelpString.read(filer, cc)) != FilerStatus.kOk) return status;
                    HelpString = newHelpString;
                } else if (node.Name == "SmallImage") {
                    var newSmallImage = new SmallImage(Database);
                    if ((status = newSmallImage.read(filer, cc)) != FilerStatus.kOk) return status;
                    SmallImage = newSmallImage;
                } else if (node.Name == "LargeImage") {
					var newLargeImage = new LargeImage(Database);
					if ((status = newLargeImage.read(filer, cc)) != FilerStatus.kOk) return status;
					LargeImage = newLargeImage;
				} else if (node.Name == "CLICommand") {
                    var newCLICommand = new CLICommand(Database);
                    if ((status = newCLICommand.read(filer, cc)) != FilerStatus.kOk) return status;
                    CLICommand = newCLICommand;
                } else if (node.Name == "ToolTip") {
                    var newToolTip = new ToolTip(Database);
                    if ((status = newToolTip.read(filer, cc)) != FilerStatus.kOk) return status;
                    ToolTip = newToolTip;
                }

                node = filer.nextNode();
            }

            //恢复到父节点
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer) {
            var node = filer.createAndAddNode("Macro");
            // The child writes below run while the Macro node is current. The child classes in
            // these files each finish with seekOwner, which brings the filer back here before the
            // next child is written.
            filer.CurrentNode = node;
            if (node != null) {
                string nullnode = null;
                if (type != null) node.setAttribute("type", nullnode, type);

                if (Revision != null) Revision.write(filer);

				// A missing ModifiedRev is created on the spot, so one is written for every Macro,
				// even one read from a file that had none.
				if (this.ModifiedRev == null) mModifiedRev = new ModifiedRev(Database);
				if (this.ModifiedRev != null) this.ModifiedRev.write(filer);

                if (mTagss != null)
                    foreach (CuiObject obj in mTagss) {
                        if (obj != null) obj.write(filer);
                    }

                if (ExtendHelpFile != null) {
                    // ExtendHelpFile is built with createNode and appended directly to the Macro
                    // node, without going through the current-node mechanism.
                    var newExtendHelpFile = filer.createNode("ExtendHelpFile");
                    newExtendHelpFile.Content = ExtendHelpFile;
                    node.appendNode(newExtendHelpFile);
                }

                if (MacroName != null) MacroName.write(filer);

                if (Command != null) Command.write(filer);

                if (HelpString != null) HelpString.write(filer);

                if (SmallImage != null) SmallImage.write(filer);

                if (LargeImage != null) LargeImage.write(filer);

                if (CLICommand != null) CLICommand.write(filer);

                if (ToolTip != null) ToolTip.write(filer);
            }

            //恢复到父节点
            filer.seekOwner();
            return filer.Status;
        }

        public override CuiObject clone(Database db) {
            if (null == db) return null;
            var cuiObj = new Macro(db);
            cuiObj.copyFrom(this);
            return cuiObj;
        }

        /// <summary>
        /// Each child pair counts as equal when both are null, or when this side is non-null and
        /// its compare accepts the other. Because &amp;&amp; binds tighter than ||, Revision null
        /// on both sides passes, while null here and non-null there fails. ModifiedRev and
        /// ExtendHelpFile take no part in the result.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc) {
            if (!base.compare(cuiObjSrc)) return false;
            var macro = cuiObjSrc as Macro;
            if (macro == null) return false;
            if (type != macro.type) return false;

            if (Revision != null && !Revision.compare(macro.Revision) || Revision == null && macro.Revision != null)
                return false;

            if (MacroName != null && !MacroName.compare(macro.MacroName) || MacroName == null && macro.MacroName != null)
                return false;

            if (Command != null && !Command.compare(macro.Command) || Command == null && macro.Command != null)
                return false;

            if (HelpString != null && !HelpString.compare(macro.HelpString) || HelpString == null && macro.HelpString != null)
                return false;

            if (SmallImage != null && !SmallImage.compare(macro.SmallImage) || SmallImage == null && macro.SmallImage != null)
                return false;

            if (LargeImage != null && !LargeImage.compare(macro.LargeImage) || LargeImage == null && macro.LargeImage != null)
                return false;

            if (CLICommand != null && !CLICommand.compare(macro.CLICommand) || CLICommand == null && macro.CLICommand != null)
                return false;

            if (ToolTip != null && !ToolTip.compare(macro.ToolTip) || ToolTip == null && macro.ToolTip != null)
                return false;

            // A null tag container counts as zero tags, so a null container and an empty one
            // compare equal. Otherwise tags must match one by one in the same order, e.g. [A,B]
            // against [B,A] fails.
            int tagCount = mTagss == null ? 0 : mTagss.ChildCount;
            if (tagCount != (macro.mTagss == null ? 0 : macro.mTagss.ChildCount)) return false;
            for (int i = 0; i < tagCount; i++) {
                if (mTagss[i] == null ? macro.mTagss[i] != null : !mTagss[i].compare(macro.mTagss[i])) return false;
            }

            return true;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true) {
            if (!base.copyFrom(cuiObjSrc)) return false;
            Macro macro = cuiObjSrc as Macro;

            // Children are replaced only when the source has them; a child already present here
            // stays when the source's is null.
            type = macro.type;

            if (macro.Revision != null) Revision = macro.Revision.clone(Database) as Revision;

			if (macro.ModifiedRev != null)
				this.ModifiedRev = (macro.ModifiedRev.clone(Database)) as ModifiedRev;

			if (macro.mTagss != null) {
                // A new container replaces any existing one, so tags are not merged with those
                // already here; null entries are dropped.
                mTagss = new CuiObjectContainer();
                foreach (CuiObject newObj in macro.mTagss) {
                    if (newObj != null) mTagss.add(newObj.clone(Database));
                }
            }

            //ExtendHelpFile这条属性会导致菜单项重生成出来的Ribbon宏带（）符号

            if (macro.MacroName != null) MacroName = macro.MacroName.clone(Database) as Name;

            if (macro.Command != null) Command = macro.Command.clone(Database) as Command;

            if (macro.HelpString != null) HelpString = macro.HelpString.clone(Database) as HelpString;

            if (macro.SmallImage != null) SmallImage = macro.SmallImage.clone(Database) as SmallImage;

            if (macro.LargeImage != null) LargeImage = macro.LargeImage.clone(Database) as LargeImage;

            if (macro.CLICommand != null) CLICommand = macro.CLICommand.clone(Database) as CLICommand;

            if (macro.ToolTip != null) ToolTip = macro.ToolTip.clone(Database) as ToolTip;

            return true;
        }

        public override CuiObject wclone(Database db) {
            if (null == db) return null;
            var cuiObj = new Macro(db);
            cuiObj.wcopyFrom(this);
            return cuiObj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc) {
            if (!base.wcopyFrom(cuiObjSrc)) return false;
            Macro macro = cuiObjSrc as Macro;

            type = macro.type;

            // Same shape as copyFrom, but every child goes through wclone, so children such as
            // HelpString and CLICommand get new UIDs.
            if (macro.Revision != null) Revision = macro.Revision.wclone(Database) as Revision;

			if (macro.ModifiedRev != null)
				this.ModifiedRev = (macro.ModifiedRev.wclone(Database)) as ModifiedRev;

			if (macro.mTagss != null) {
                mTagss = new CuiObjectContainer();
                foreach (CuiObject newObj in macro.mTagss) {
                    if (newObj != null) mTagss.add(newObj.wclone(Database));
                }
            }

            if (macro.MacroName != null) {
                MacroName = macro.MacroName.wclone(Database) as Name;
                // The Name gets a new UID with the same "ID_MM_NM_" prefix that init sets, so the
                // copy does not keep the source Name's UID.
                if (MacroName != null) MacroName.UID = "ID_MM_NM_" + CuiRandom.GetRandom(5, true);
            }

            if (macro.Command != null) Command = macro.Command.wclone(Database) as Command;

            if (macro.HelpString != null) HelpString = macro.HelpString.wclone(Database) as HelpString;

            if (macro.SmallImage != null) SmallImage = macro.SmallImage.wclone(Database) as SmallImage;

            if (macro.LargeImage != null) LargeImage = macro.LargeImage.wclone(Database) as LargeImage;

            if (macro.CLICommand != null) CLICommand = macro.CLICommand.wclone(Database) as CLICommand;

            if (macro.ToolTip != null) ToolTip = macro.ToolTip.wclone(Database) as ToolTip;

            return true;
        }
    }
}
