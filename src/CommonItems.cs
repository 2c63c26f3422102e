/*
 * Holds the list of partial menu files for the common items section, plus a ModifiedRev, and lets
 * callers add and remove partial files by file name. Entries are PartialMenuFile objects in a
 * CuiObjectContainer, created on demand by init, the PartialMenuFiles getter, read, or the
 * insertion methods. addPartialCuix and removePartialCuix compare only the file-name part of each
 * path, case-insensitively under the current culture, so paths with the same name in different
 * folders count as one file. read and write handle a ModifiedRev child followed by one
 * PartialMenuFile element per entry. insertCuiObject and removeCuiObject also mark this object
 * modified.
 */
namespace RaltaRen
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using ZwXML;

  /// <summary>
  /// 公共菜单项目对象
  /// </summary>
  public class CommonItems : CuiObject
  {
    /// <summary>
    /// cuix部分菜单文件对象集合
    /// </summary>
    protected CuiObjectContainer mPartialMenuFiles;

    public override bool IsContainer
    {
      get
      {
        return true;
      }
    }
    /// <summary>
    /// Unlike PartialCuixFiles, this getter creates the container on first access, so it never
    /// returns null. After that, hasPartialCuix passes its null check but stays false until an
    /// entry is added.
    /// </summary>
    public System.Collections.IEnumerable PartialMenuFiles
    {
      get
      {
        if (mPartialMenuFiles == null)
        {
          mPartialMenuFiles = new CuiObjectContainer();
        }
        return mPartialMenuFiles;
      }
    }

    /// <summary>
    /// 是否有cuix文件
    /// </summary>
    public bool hasPartialCuix
    {
      get
      {
        return (null != mPartialMenuFiles) && (mPartialMenuFiles.ChildCount > 0);
      }
    }

    /// <summary>
    /// 获取部分CUIX文件对象集合 ，用于创建菜单
    /// </summary>
    internal CuiObjectContainer PartialCuixFiles
    {
      get
      {
        return mPartialMenuFiles;
      }
    }

    /// <summary>
    /// 公共菜单构造函数
    /// </summary>
    public CommonItems(Database db)
      : base(db)
    {
      this.mName = "CommonItems";
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
      // Repeated calls keep an existing ModifiedRev and container; only missing pieces are
      // created.
      if (ModifiedRev == null)
      {
        ModifiedRev = new ModifiedRev(Database);
        ModifiedRev.init();
      }

      if (mPartialMenuFiles == null)
      { mPartialMenuFiles = new CuiObjectContainer(); }
    }

    /// <summary>
    /// 加载cuix文件
    /// </summary>
    /// <param name="fileName">cuix文件的路径</param>
    /// <returns>是否加载成功</returns>
    public bool addPartialCuix(string fileName, bool bFindFileName)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return false; ;
      }

      // init creates the container when it is missing, so the add at the end of this method has a
      // target.
      if (null == PartialCuixFiles)
      {
        init();
      }

      string tmpPath = fileName;
      // From here fileName holds only the name and tmpPath keeps the argument as given; for
      // example, "C:\menus\tools.cuix" gives fileName "tools.cuix".
      fileName = Path.GetFileName(fileName);

      //如果文件已经存在
      foreach (CuiObject tmpNode in PartialCuixFiles)
      {
        if (null == tmpNode)
        { continue; }
        string tmpUpperStr = tmpNode.Value;
        string tmpUpperStrName = Path.GetFileName(tmpUpperStr);

        if (string.IsNullOrEmpty(tmpUpperStrName))
        {
          continue;
        }

        // A match returns true without adding anything, so an already loaded file counts as
        // success; for example, "D:\x\TOOLS.cuix" matches a stored "C:\menus\tools.cuix".
        if (fileName.Equals(tmpUpperStrName, StringComparison.CurrentCultureIgnoreCase))
        {
          return true;
        }
      }

      PartialMenuFile partialMenuFile = new PartialMenuFile(this.Database);
      // When bFindFileName is true, only the bare name is stored; otherwise the full argument,
      // including any folder, is stored.
      if (bFindFileName)
      {
        partialMenuFile.Value = fileName;
      }
      else
      {
        partialMenuFile.Value = tmpPath;
      }

      mPartialMenuFiles.add(partialMenuFile);

      return true;
    }

    /// <summary>
    /// 删除加载的部分菜单文件
    /// </summary>
    /// <param name="fileName">部分菜单文件名</param>
    /// <returns></returns>
    public bool removePartialCuix(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return false;
      }

      if (null == PartialCuixFiles)
      {
        return false;
      }

      foreach (CuiObject tmpNode in PartialCuixFiles)
      {
        if (null == tmpNode)
        {
          continue;
        }

        string tmpUpperStr = tmpNode.Value;
        if (string.IsNullOrEmpty(tmpUpperStr))
        {
          continue;
        }

        string tmpFileName = Path.GetFileName(tmpUpperStr);
        // The argument may be a full path; only its name part is compared, e.g.
        // "D:\other\Tools.CUIX" removes a stored "tools.cuix".
        string filePathName = Path.GetFileName(fileName);

        if (filePathName.Equals(tmpFileName, StringComparison.CurrentCultureIgnoreCase))
        {
          // The method returns right after removing, so enumeration never continues over the
          // changed container, and only the first matching entry is removed.
          PartialCuixFiles.remove(tmpNode);
          return true;
        }
      }

      //文件不存在
      return false;
    }

    public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
    {
      FilerStatus status = FilerStatus.kOk;
      if ((status = base.read(filer, cc)) != FilerStatus.kOk)
        return status;
      Node node = filer.CurrentNode;
      if (node == null)
        return status;
      if (node.Name != "CommonItems")
        return FilerStatus.kWrongObjectType;
      // Siblings are visited in order until the filer returns null. Nodes named anything other
      // than ModifiedRev or PartialMenuFile are skipped.
      node = filer.seekChild(1);
      if (node == null)
        return status;
      while (node != null)
      {
        if (node.Name == "ModifiedRev")
        {
          // A ModifiedRev child replaces any existing one, and a failed read of it stops the loop
          // with that status.
          this.mModifiedRev = new ModifiedRev(this.Database);
          status = this.mModifiedRev.read(filer, cc);
          if (status != FilerStatus.kOk)
            break;
        }
        else if (node.Name == "PartialMenuFile")
        {
          if (mPartialMenuFiles == null)
          {
            mPartialMenuFiles = new CuiObjectContainer();
          }
          PartialMenuFile partialMenuFile = new PartialMenuFile(Database);
          // Each PartialMenuFile element is appended, so the stored order follows the document
          // order.
          partialMenuFile.read(filer, cc);
          mPartialMenuFiles.add(partialMenuFile);
          if (status != FilerStatus.kOk)
            break;
        }
        node = filer.nextNode();
      }
      filer.seekOwner();
      return status;
    }
    public override FilerStatus write(CuiWriteFiler filer)
    {
      Node node = filer.createAndAddNode("CommonItems");
      filer.CurrentNode = node;
      FilerStatus status = FilerStatus.kOk;

      // If the ModifiedRev property is null, a new one is created so that a ModifiedRev element
      // comes before the file entries.
      if (this.ModifiedRev == null)
        this.mModifiedRev = new ModifiedRev(this.Database);
      if (this.mModifiedRev != null)
        status = this.mModifiedRev.write(filer);

      if (mPartialMenuFiles != null)
      {
        // Null entries are skipped. Each entry writes its own element, and the returned status
        // comes only from the ModifiedRev write.
        foreach (CuiObject item in mPartialMenuFiles)
        {
          if (item != null)
          {
            item.write(filer);
          }
        }
      }
      filer.seekOwner();
      return status;
    }
    public override CuiObject clone(Database db)
    {
      CommonItems obj = new CommonItems(db);
      if (obj == null)
        return null;
      obj.copyFrom(this);
      return obj;
    }
    public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
    {
      if (!base.copyFrom(cuiObjSrc))
        return false;
      CommonItems sender = cuiObjSrc as CommonItems;
      if (sender.mModifiedRev != null)
      {
        // The ModifiedRev is cloned into this database. If the source has none, the current one is
        // kept.
        this.mModifiedRev = sender.mModifiedRev.clone(this.Database) as ModifiedRev;
      }
      // When bCopySubNode is false, the file list here is left untouched. Otherwise it is replaced
      // by clones, and null entries or failed clones are dropped.
      if (sender.mPartialMenuFiles != null && bCopySubNode)
      {
        this.mPartialMenuFiles = new CuiObjectContainer();
        foreach (CuiObject obj in sender.mPartialMenuFiles)
        {
          if (obj != null)
          {
            CuiObject obj2 = obj.clone(this.Database);
            if (obj2 != null)
              this.mPartialMenuFiles.add(obj2);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// nIndex -1, or any index at or past the end, appends; 0 to count-1 inserts before the entry
    /// at that position. For example, with three entries, nIndex 1 makes the new file second.
    /// Indexes below -1 and non-PartialMenuFile objects are ignored.
    /// </summary>
    public override void AddSubElement(CuiObject subElement, int nIndex = -1)
    {
      if (subElement == null || nIndex < -1)
        return;
      if (!(subElement is PartialMenuFile))
        return;
      if (this.mPartialMenuFiles == null)
        this.mPartialMenuFiles = new CuiObjectContainer();
      if (nIndex >= this.mPartialMenuFiles.ChildCount || nIndex == -1)
        this.mPartialMenuFiles.add(subElement);
      else
        this.mPartialMenuFiles.insertBefore(this.mPartialMenuFiles[nIndex], subElement);
    }
    public override bool RemoveSubElement(CuiObject removeObj)
    {
      if (removeObj == null || this.mPartialMenuFiles == null || !this.mPartialMenuFiles.contains(removeObj))
        return false;
      this.mPartialMenuFiles.remove(removeObj);
      return true;
    }
    public override bool canInsertCuiObject(CuiObject obj, bool bClone)
    {
      // Acceptance is decided by the Name property, not by the object's type.
      if (obj == null)
        return false;
      if (obj.Name == "PartialMenuFile")
        return true;
      return false;
    }
    public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
    {
      if (this.mPartialMenuFiles == null)
        this.mPartialMenuFiles = new CuiObjectContainer();
      CuiObject obj2 = null;
      // A clone is inserted, and both it and its sub nodes are marked modified.
      if (bClone)
      {
        obj2 = obj.clone(this.Database);
        obj2.ChangeModifiedRev(true);
        obj2.ChangeSubNodesModifiedRev(true);
      }
      else
      {
        // Removing first means that moving an entry within this list does not duplicate it. If the
        // object was not here and the operation is a drop, a wclone copy is inserted in place of
        // the object itself.
        bool objIsRemoved = this.mPartialMenuFiles.remove(obj);
        obj2 = obj;
        if (!objIsRemoved && menuCmdOp == CuiMenuCmdOp.kDropOp)
        {
          obj2 = obj.wclone(this.Database);
          obj2.ChangeModifiedRev(true);
          obj2.ChangeSubNodesModifiedRev(true);
        }
      }
      // The entry goes before or after objRef depending on bForward; if objRef is not in the list,
      // it is appended.
      if (this.mPartialMenuFiles.contains(objRef))
      {
        if (bForward)
          this.mPartialMenuFiles.insertBefore(objRef, obj2);
        else
          this.mPartialMenuFiles.insertAfter(objRef, obj2);
      }
      else
      {
        this.mPartialMenuFiles.add(obj2);
      }
      this.ChangeModifiedRev(true);
      return true;
    }
    public override bool removeCuiObject(CuiObject obj)
    {
      // The object is marked modified only when something was actually removed.
      if (this.RemoveSubElement(obj))
      {
        this.ChangeModifiedRev(true);
        return true;
      }
      return false;
    }
    /// <summary>
    /// This node contributes no menu commands.
    /// </summary>
    public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
    {

    }
  }
}
