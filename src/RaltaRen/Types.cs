/*
 * Holds the Types element of a package content-types part: a list of Default entries mapping file
 * extensions to content types, plus the namespace URI written as xmlns. init fills the list with
 * three standard entries. read rebuilds the list from the filer's child nodes, and write emits it
 * under a new Types node. copyFrom and clone deep-copy the entries into another Database.
 * AddSubElement accepts only Default objects, while insertCuiObject and removeCuiObject edit the
 * list without a type check and mark the revision changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{
    public class Types : CuiObject
    {
        protected CuiObjectContainer mDefaults;

        /// <summary>
        /// The container stays null until init, a read with children, copyFrom, an add or an insert
        /// creates it.
        /// </summary>
        public IEnumerable Defaults { get { return mDefaults; } }

        protected string mXmlns = "http://schemas.openxmlformats.org/package/2006/content-types";

        public string Xmlns { get { return mXmlns; } set { mXmlns = value; } }

        public override bool IsContainer { get { return true; } }

        public Types(Database db) : base(db)
        {
            mName = "Types";
        }
        public void init()
        {
            // Any existing list is replaced with three entries, for the extensions cui, rels and
            // xml. The cui and xml entries both map to text/xml.
            mDefaults = new CuiObjectContainer();
            //添加默认值
            Default defCUI = new Default(Database);
            defCUI.Extension = "CUI".ToLower();
            defCUI.ContentType = "text/xml";
            mDefaults.add(defCUI);

            Default defRels = new Default(Database);
            defRels.Extension = "rels".ToLower();
            defRels.ContentType = "application/vnd.openxmlformats-package.relationships+xml";
            mDefaults.add(defRels);

            Default defXml = new Default(Database);
            defXml.Extension = "xml".ToLower();
            defXml.ContentType = "text/xml";
            mDefaults.add(defXml);
        }
        public override FilerStatus read(CuiReadFiler filer,ConvertContext cc)
        {
            FilerStatus _status = FilerStatus.kOk;
            // The rewound node is kept before base.read runs, so xmlns can be read from it
            // afterwards.
            ZwXML.Node node = filer.rewind();
            //读取父元素
            _status = base.read(filer, cc);
            if (_status!=FilerStatus.kOk)
            {
                return _status;
            }
            this.mXmlns = node.getAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/content-types");

            node = filer.seekChild(1);
            // With no children, the existing mDefaults is left untouched and the filer's status is
            // returned.
            if (node == null)
            {//不存在子节点
                return filer.Status;
            }
            Default tmp;
            //先读取第一个节点
            tmp = new Default(Database);
            // Every child is read as a Default, regardless of its element name. If the first child
            // fails, this returns before mDefaults is replaced, so the old list survives.
            _status =tmp.read(filer, cc);
            if (_status != FilerStatus.kOk)
            {
                return _status;
            }
            this.mDefaults = new CuiObjectContainer();
            this.mDefaults.add(tmp);
            // A failure on a later child stops the loop and returns that status, keeping the
            // entries read so far.
            while ((node = filer.nextNode()) != null)
            {
                tmp = new Default(Database);
                _status = tmp.read(filer, cc);
                if (_status!=FilerStatus.kOk)
                {
                    break;
                }
                this.mDefaults.add(tmp);
            }
            return _status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            //1.创建并写入节点
            Node node = filer.createAndAddNode("Types", true);
            if (this.mXmlns != null)
            {
                // xmlns is written in the standard namespace reserved for namespace declarations.
                node.setAttribute("xmlns", "http://www.w3.org/2000/xmlns/", this.mXmlns);
            }
            filer.CurrentNode = node;

            FilerStatus _status = FilerStatus.kOk;
            if (mDefaults != null)
            foreach (CuiObject cuiObj in mDefaults)
            {
                if (cuiObj == null)
                {
                    continue;
                }
                // Only the last entry's status is kept, so the result reflects the final write.
                // With no entries the result is kOk.
                _status = cuiObj.write(filer);
            }

            return _status;
        }

        public override CuiObject clone(Database db)
        {
            Types obj = new Types(db);
            if (obj == null)
            {
                return null;
            }
            // The copy runs with bCopySubNode true, so the entries are cloned into db.
            obj.copyFrom(this, true);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy is always asked for sub-nodes, whatever bCopySubNode says.
            if (!base.copyFrom(cuiObjSrc,true))
            {
                return false;
            }
            Types src = cuiObjSrc as Types;
            // Entries are replaced only when bCopySubNode is true and the source has a list. Null
            // entries and null clones are skipped. xmlns is copied in every case.
            if (src.mDefaults != null & bCopySubNode)
            {
                this.mDefaults = new CuiObjectContainer();
                foreach (CuiObject cuiObj in src.mDefaults)
                {
                    if (cuiObj == null)
                    {
                        continue;
                    }
                    CuiObject obj = cuiObj.clone(Database);
                    if (obj != null)
                    {
                        this.mDefaults.add(obj);
                    }
                }
            }
            this.mXmlns = src.mXmlns;
            return true;

        }

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null)
                return;
            if (nIndex < -1)
                return;
            // Non-Default objects are silently ignored. Index -1 or an index past the end appends;
            // otherwise the entry is placed before the one at nIndex, so nIndex 0 makes it first.
            if (!(subElement is Default))
                return;
            if (mDefaults == null)
                mDefaults = new CuiObjectContainer();
            if (nIndex >= mDefaults.ChildCount || nIndex == -1)
            {
                mDefaults.add(subElement);
                return;
            }
            mDefaults.insertBefore(mDefaults[nIndex], subElement);
            return;
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mDefaults != null && mDefaults.contains(removeObj))
            {
                mDefaults.remove(removeObj);
                return true;
            }
            return false;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // This always refuses, so callers that check first never insert here. insertCuiObject
            // itself does not check this.
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true,
           CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mDefaults == null)
                mDefaults = new CuiObjectContainer();


            CuiObject objRet = null;
            // Without cloning, obj is taken out of this list first, so moving an entry does not
            // duplicate it. An objRef that is not in the list means the entry is appended.
            if (bClone)
            {
                objRet = obj.clone(Database);
            }
            else
            {
                mDefaults.remove(obj);
                objRet = obj;
            }

            if (mDefaults.contains(objRef))
            {
                if (bForward)
                {
                    mDefaults.insertBefore(objRef, objRet);
                }
                else
                {
                    mDefaults.insertAfter(objRef, objRet);
                }
            }
            else
            {
                mDefaults.add(objRet);
            }

            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The revision is marked changed only when an entry was actually removed.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// No commands are added, so cmds is left as it was.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }
    }
}
