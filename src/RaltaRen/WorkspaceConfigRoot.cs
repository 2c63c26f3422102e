/*
 * Models the "WorkspaceConfigRoot" element as an ordered container of WorkspaceConfig children and
 * nothing else. read lets the base class handle the element itself, then walks the child nodes and
 * keeps only those named WorkspaceConfig. write emits the node and writes each non-null child
 * beneath it. The editing methods accept only WorkspaceConfig children, and insertCuiObject and
 * removeCuiObject record each change with ChangeModifiedRev. Unlike ScreenMenuItem, no ModifiedRev
 * child is read or written, and inserted copies are made with wclone.
 */
using System.Collections;
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{
    // 工作空间的配置根
    public class WorkspaceConfigRoot : CuiObject
    {
        //工作区配置
        protected CuiObjectContainer mWorkspaceConfigs;

        /// <summary>
        /// Returns the container itself, which is null until read, copyFrom or an insert creates
        /// it.
        /// </summary>
        public IEnumerable WorkspaceConfigs { get { return mWorkspaceConfigs; } }

        public override bool IsContainer { get { return true; } }

        public WorkspaceConfigRoot(Database db) : base(db)
        {
            mName = "WorkspaceConfigRoot";
        }
        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer,ConvertContext cc)
        {
            FilerStatus _status = FilerStatus.kOk;
            //1、先读取父元素
            _status = base.read(filer, cc);
            if (_status != FilerStatus.kOk)
            {
                return _status;
            }
            // Replaced on every read, so reading again never appends to earlier children.
            this.mWorkspaceConfigs = new RaltaRen.CuiObjectContainer();
            //2、获取子元素
            ZwXML.Node node = filer.seekChild(1);
            // An element with no children returns filer.Status without calling seekOwner, unlike
            // the path that walked children.
            if (node == null)
            {
                return filer.Status;
            }
            while (node != null)
            {
                // Any other child element, including a ModifiedRev, is dropped here and will not
                // be written back.
                if (node.Name == "WorkspaceConfig")
                {
                    WorkspaceConfig workspaceConfig = new WorkspaceConfig(Database);
                    if ((_status = workspaceConfig.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                    this.mWorkspaceConfigs.add(workspaceConfig);
                }
                node = filer.nextNode();
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// No attributes are set on this node. Only the non-null children are written under it, in
        /// list order.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            //1.创建并添加当前节点
            Node node = filer.createAndAddNode("WorkspaceConfigRoot", false);
            //2.设置当前节点进行读取子节点
            filer.CurrentNode = node;
            //添加必须的元素 子元素作为此节点的子
            if (mWorkspaceConfigs != null)
            {
                foreach (CuiObject cuiObj in mWorkspaceConfigs)
                {
                    if (cuiObj == null)
                    {
                        continue;
                    }
                    cuiObj.write(filer);
                }
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            WorkspaceConfigRoot obj = new WorkspaceConfigRoot(db);
            obj.copyFrom(this);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            WorkspaceConfigRoot src = cuiObjSrc as WorkspaceConfigRoot;
            // With bCopySubNode false, this object's existing list is left as it was. With true,
            // the list is rebuilt from clones in the target's Database, and null entries and
            // failed clones are skipped.
            if (src.mWorkspaceConfigs != null & bCopySubNode)
            {
                this.mWorkspaceConfigs = new CuiObjectContainer();
                foreach (CuiObject cuiObj in src.mWorkspaceConfigs)
                {
                    CuiObject obj = null;
                    if (cuiObj == null)
                    {
                        continue;
                    }
                    obj = cuiObj.clone(Database);
                    if (obj != null)
                    {
                        this.mWorkspaceConfigs.add(obj);
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Example with two configs: nIndex 0 puts the new one first, nIndex 2 or -1 appends, and
        /// -2 or a non-WorkspaceConfig object is ignored without error.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null)
                return;
            if (nIndex < -1)
                return;
            if (!(subElement is WorkspaceConfig))
                return;
            if (mWorkspaceConfigs == null)
                mWorkspaceConfigs = new CuiObjectContainer();
            if (nIndex >= mWorkspaceConfigs.ChildCount || nIndex == -1)
            {
                mWorkspaceConfigs.add(subElement);
                return;
            }
            mWorkspaceConfigs.insertBefore(mWorkspaceConfigs[nIndex], subElement);
            return;
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mWorkspaceConfigs != null && mWorkspaceConfigs.contains(removeObj))
            {
                mWorkspaceConfigs.remove(removeObj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts by Name alone, and bClone plays no part in it.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj.Name == "WorkspaceConfig")
            {
                return true;
            }
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true,
            CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mWorkspaceConfigs == null)
                mWorkspaceConfigs = new CuiObjectContainer();


            CuiObject objRet = null;
            if (bClone)
            {
                // Copies are made with wclone, so each child type's wcopyFrom decides what a
                // pasted copy changes; DisplayName, for instance, gets a new UID.
                objRet = obj.wclone(Database);
            }
            else
            {
                // obj is removed before objRef is looked up, so if objRef is obj the lookup fails
                // and the item ends up at the end of the list.
                mWorkspaceConfigs.remove(obj);
                objRet = obj;
            }

            if (mWorkspaceConfigs.contains(objRef))
            {
                if (bForward)
                {
                    mWorkspaceConfigs.insertBefore(objRef, objRet);
                }
                else
                {
                    mWorkspaceConfigs.insertAfter(objRef, objRet);
                }
            }
            else
            {
                mWorkspaceConfigs.add(objRet);
            }

            // Every completed insert marks the revision, and the method then returns true.
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Leaves cmds unchanged, and the WorkspaceConfig children are not visited here.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }
    }
}
