/*
 * Models one entry of an image menu: blank-line, slide library and slide name attributes plus
 * ModifiedRev, DisplayName and MenuItem sub-objects, stored as an ImageMenuItem XML element. init
 * fills a new item with initialized sub-objects. read rebuilds the item from attributes and named
 * child elements, and write emits the attributes that are set, followed by the children. copyFrom
 * keeps the UID and clones the sub-objects, while wcopyFrom regenerates the UID and wclones them.
 * ImageMenu uses both when it copies menus and inserts items.
 */
using ZwXML;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;

namespace RaltaRen
{
    /// <summary>
    /// 图像菜单项
    /// </summary>
    public class ImageMenuItem : CuiObject
    {
        /// <summary>
        /// Held as text, not as a bool: init sets "false", read takes the attribute as it is, and
        /// write puts it back only when it is non-null.
        /// </summary>
        protected string mBlankLine;

        /// <summary>
        /// 是否插入空白菜单项（加横线）
        /// </summary>
        [System.ComponentModel.Browsable(false)] //属性窗口是否显示
        public string BlankLine
        {
            get { return mBlankLine; }
            set { mBlankLine = value; }
        }

        protected string mSlideLibrary;

        /// <summary>
        /// Browsable(false) keeps this out of the property grid. Like BlankLine, it is written only
        /// when it is non-null.
        /// </summary>
        [System.ComponentModel.Browsable(false)] //属性窗口是否显示
        public string SlideLibrary
        {
            get { return mSlideLibrary; }
            set { mSlideLibrary = value; }
        }

        protected string mSlideName;

        [System.ComponentModel.Browsable(false)] //属性窗口是否显示
        public string SlideName
        {
            get { return mSlideName; }
            set { mSlideName = value; }
        }

        protected DisplayName mDisplayName;

        /// <summary>
        /// 菜单名称
        /// </summary>
        [System.ComponentModel.Browsable(false)] //属性窗口是否显示
        public DisplayName DisplayName
        {
            get { return mDisplayName; }
            set { mDisplayName = value; }
        }

        protected MenuItem mMenuItem;

        /// <summary>
        /// 菜单项
        /// </summary>
        [System.ComponentModel.Browsable(false)] //属性窗口是否显示
        public MenuItem MenuItem
        {
            get { return mMenuItem; }
            set { mMenuItem  = value; }
        }

        /// <summary>
        /// 菜单项不支持重命名功能
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            // Always false, so rename is never offered for items.
            get { return false;  }
        }

        public ImageMenuItem(Database db)
            : base(db)
        {
            mName = "ImageMenuItem";
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Stored as the text "false", matching the string form that BlankLine is kept in.
            mBlankLine = "false";
            mSlideLibrary = null;
            mSlideName = null;
            // Uses the same UID pattern as the other init methods, with the "IMIU" prefix.
            mUID = "IMIU" + "_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
            mDisplayName = new DisplayName(Database);
            mMenuItem = new MenuItem(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
            if (mDisplayName != null)
            {
                mDisplayName.init();
            }
            if (mMenuItem != null)
            {
                mMenuItem.init();
            }
        }

        /// <summary>
        /// 读取cui形成内存对象
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fStatus = FilerStatus.kOk;
            if ((fStatus = base.read(filer, cc)) != FilerStatus.kOk)
                return fStatus;
            // Unlike DialogTitle.read, no default values are passed for these attributes.
            BlankLine = filer.CurrentNode.getAttribute("BlankLine");
            SlideLibrary = filer.CurrentNode.getAttribute("SlideLibrary");
            SlideName = filer.CurrentNode.getAttribute("SlideName");
            UID = filer.CurrentNode.getAttribute("UID");
            Node child = filer.seekChild(1);
            // With no child elements, read creates none of the sub-objects, so a freshly
            // constructed item keeps them null.
            if (child == null)
                return filer.Status;
            for (; child != null; child = filer.nextNode())
            {
                // Names other than these three are skipped, and a failing sub-read aborts with its
                // status.
                if (child.Name == "ModifiedRev")
                {
                    mModifiedRev = new ModifiedRev(Database);
                    if ((fStatus = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                }
                else if (child.Name == "DisplayName")
                {
                    mDisplayName = new DisplayName(Database);
                    if ((fStatus = mDisplayName.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                }
                else if (child.Name == "MenuItem")
                {
                    mMenuItem = new MenuItem(Database);
                    if ((fStatus = mMenuItem.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                }
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("ImageMenuItem");
            // Null attributes are left off, so they stay absent after a write and a later read.
            if (BlankLine != null)
            {
                node.setAttribute("BlankLine", null, BlankLine.ToString());
            }
            if (SlideLibrary != null)
            {
                node.setAttribute("SlideLibrary", null, SlideLibrary.ToString());
            }
            if (SlideName != null)
            {
                node.setAttribute("SlideName", null, SlideName.ToString());
            }
            if (UID != null)
            {
                node.setAttribute("UID", null, UID.ToString());
            }
            filer.CurrentNode = node;
            // ModifiedRev is always emitted, created bare when it is missing. DisplayName and
            // MenuItem follow, each only if present.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            if (mDisplayName != null)
            {
                mDisplayName.write(filer);
            }
            if (mMenuItem != null)
            {
                mMenuItem.write(filer);
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <param name="db">新克隆对象所属的数据库</param>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            ImageMenuItem newObj = new ImageMenuItem(db);
            newObj.copyFrom(this, true);
            return newObj;
        }

        /// <summary>
        /// 拷贝属性
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <param name="bCopySubNode"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc, true))
                return false;
            // cuiObjSrc must be an ImageMenuItem, since the as-cast gives null otherwise. Where
            // the source has a null sub-object, this item keeps its own value.
            ImageMenuItem src = cuiObjSrc as ImageMenuItem;
            //属性拷贝
            BlankLine = src.BlankLine;
            SlideLibrary = src.SlideLibrary;
            SlideName = src.SlideName;
            // Keeps the source UID, so a clone shares the original's identity.
            UID = src.UID;
            if (src.ModifiedRev != null)
            {
                ModifiedRev = src.ModifiedRev.clone(Database) as ModifiedRev;
            }
            if (src.DisplayName != null)
            {
                DisplayName = src.DisplayName.clone(Database) as DisplayName;
            }
            if (src.MenuItem != null)
            {
                MenuItem = src.MenuItem.clone(Database) as MenuItem;
            }
            return true;
        }

        /// <summary>
        /// 克隆自己
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            ImageMenuItem newObj = new ImageMenuItem(db);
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
            ImageMenuItem src = cuiObjSrc as ImageMenuItem;
            //属性拷贝
            BlankLine = src.BlankLine;
            SlideLibrary = src.SlideLibrary;
            SlideName = src.SlideName;
            // A fresh "IMIU_181_" UID makes the wclone a distinct item, and its sub-objects are
            // wcloned too.
            UID = "IMIU" + "_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);
            if (src.ModifiedRev != null)
            {
                ModifiedRev = src.ModifiedRev.wclone(Database) as ModifiedRev;
            }
            if (src.DisplayName != null)
            {
                DisplayName = src.DisplayName.wclone(Database) as DisplayName;
            }
            if (src.MenuItem != null)
            {
                MenuItem = src.MenuItem.wclone(Database) as MenuItem;
            }
            return true;
        }

        /// <summary>
        /// 获取菜单命令
        /// </summary>
        /// <param name="cmds"></param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds != null)
            {
                // Offers only a delete command for an item; a null list is ignored.
                DeleteMenuCmd pDeleteCmd = new DeleteMenuCmd(this);
                if (pDeleteCmd != null)
                {
                    cmds.Add(pDeleteCmd);
                }
            }
        }
    }
}
