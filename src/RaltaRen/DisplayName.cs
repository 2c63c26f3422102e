/*
 * Models a "DisplayName" element: a text value stored in the base Value, plus an xlate flag, a UID
 * and an AbcText attribute. read lets the base class handle the common element data, then takes
 * the flag, UID and AbcText from the current node and the node content as the text. write does the
 * reverse, skips UID and AbcText when they are null, then returns the filer to the owner node.
 * copyFrom keeps the source's UID, while wcopyFrom, reached through wclone, gives the copy a fresh
 * "XLS_181_" UID so it does not share the original's.
 */
using System;
using ZwXML;

namespace RaltaRen
{
    public class DisplayName : CuiObject
    {
        /// <summary>
        /// Declared with new, so it hides the base xlate with its own backing field. Code holding a
        /// plain CuiObject reference reaches the base member, not this one.
        /// </summary>
        public new bool xlate
        {
            get { return mxlate; }
            set { mxlate = value; }
        }

        protected string mAbcText;
        public string AbcText { get { return mAbcText; } set { mAbcText = value; } }

        /// <summary>
        /// Alias for the base Value. read fills it from the node content and write puts it back as
        /// content.
        /// </summary>
        public string NameText { get { return Value; } set { Value = value; } }

        /// <summary>
        /// Defaults to true, the same value read falls back to when the xlate attribute is missing.
        /// </summary>
        protected bool mxlate = true;

        public DisplayName(Database db) : base(db)
        {
            mName = "DisplayName";
        }

        /// <summary>
        /// init is also declared with new, so it runs only when called through a DisplayName
        /// reference. It resets the flag, clears the text and builds a new UID by appending
        /// CuiRandom.GetRandom(5, true) to the "XLS_181_" prefix.
        /// </summary>
        public new void init()
        {
            mxlate = true;
            mUID = "XLS_181_" + CuiRandom.GetRandom(5, true);
            mValue = null;
        }


        public override FilerStatus read(CuiReadFiler filer,ConvertContext cc)
        {
            FilerStatus _status = FilerStatus.kOk;

            //读取父元素
            _status = base.read(filer,cc);
            if (_status != FilerStatus.kOk)
            {
                return _status;
            }
            //读取标签元素的属性
            //默认值
            this.mxlate = Convert.ToBoolean(filer.CurrentNode.getAttribute("xlate", "true"));
            // The xlate parse above uses Convert.ToBoolean, which accepts "true" or "false" in any
            // case and throws FormatException for other text instead of returning a status. UID
            // and AbcText are read with no fallback.
            UID = filer.CurrentNode.getAttribute("UID");
            AbcText = filer.CurrentNode.getAttribute("AbcText");
            // 读取节点的内容
            ZwXML.Node node = filer.CurrentNode;
            if (node == null)
            {
                return filer.Status;
            }
            mValue = node.Content;
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            //1、创建节点
            Node node = filer.createAndAddNode("DisplayName", false);
            //2、添加节点的属性
            node.setAttribute("xlate", null, this.mxlate.ToString().ToLower());
            // The flag was lowercased so Convert.ToBoolean can read it back. The text goes out as
            // node content, mirroring read.
            node.Content = this.Value;
            //此属性CUI文件不存在，但是映射文件中有此属性
            //当此属性不存在时，不写入文件
            if (UID != null)
            {
                node.setAttribute("UID", null, UID.ToString());
            }
            //此属性CUI文件不存在，但是映射文件中有此属性
            //当此属性不存在时，不写入文件
            if (AbcText != null)
            {
                node.setAttribute("AbcText", null, AbcText.ToString());
            }
            //3、写入节点值
            filer.CurrentNode = node;

            // The new node is made current and seekOwner is then called, the same sequence the
            // container types here use after writing their children.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            // A null database yields null instead of an object with no database.
            if (db == null)
            {
                return null;
            }
            DisplayName obj = new DisplayName(db);
            obj.copyFrom(this);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            DisplayName src = cuiObjSrc as DisplayName;
            // Setters copy the source UID unchanged, so a copyFrom result shares the original's
            // UID, unlike wcopyFrom.
            this.xlate = src.xlate;
            this.UID = src.UID;
            this.AbcText = src.AbcText;
            return true;
        }

        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            DisplayName obj = new DisplayName(db);
            obj.wcopyFrom(this);
            return obj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            // Same as copyFrom except for the UID. A false result from base.wcopyFrom stops the
            // copy before any field is touched.
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }
            DisplayName src = cuiObjSrc as DisplayName;
            this.xlate = src.xlate;
            //菜单重名，将生成新的UID
            this.UID = "XLS_181_" + CuiRandom.GetRandom(5, true);
            this.AbcText = src.AbcText;
            return true;
        }

    }//class
}
