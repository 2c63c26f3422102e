/*
 * Keeps an ordered list of ContentSource entries and serialises it as a "ContentSources" element
 * with one child per entry. The list is created on demand by read, copyFrom, AddSubElement or
 * insertCuiObject. Editing follows the container protocol: AddSubElement inserts by index,
 * canInsertCuiObject accepts by name, and insertCuiObject and removeCuiObject mark this object
 * modified after changing the list.
 */
namespace RaltaRen
{
  using System.Collections.Generic;
  using ZwXML;

  public class ContentSources : CuiObject
  {
    protected CuiObjectContainer mContentSources;

    public override bool IsContainer
    {
      get { return true; }
    }
    /// <summary>
    /// Returns null until read, copyFrom or an insertion has created the container.
    /// </summary>
    public System.Collections.IEnumerable ContentSourcess
    {
      get { return mContentSources; }
    }

    public ContentSources(Database db)
      : base(db)
    {
      this.mName = "ContentSources";
    }

    public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
    {
      FilerStatus status = FilerStatus.kOk;
      if ((status = base.read(filer, cc)) != FilerStatus.kOk)
        return status;
      Node node = filer.CurrentNode;
      if (node == null)
        return status;
      if (node.Name != "ContentSources")
        return FilerStatus.kWrongObjectType;
      // The first child must be a ContentSource, or the whole read fails with kWrongObjectType. An
      // element with no children succeeds and leaves the list as it was.
      node = filer.seekChild(1);
      if (node == null)
        return status;
      if (node.Name != "ContentSource")
        return FilerStatus.kWrongObjectType;
      // Any entries from an earlier read are discarded.
      this.mContentSources = new CuiObjectContainer();
      ContentSource obj = new ContentSource(this.Database);
      status = obj.read(filer, cc);
      if (status != FilerStatus.kOk)
      {
        return status;
      }
      this.mContentSources.add(obj);

      // Later siblings are read without a name check. The first failure stops reading, the entries
      // read before it are kept, and the failing status is returned.
      while ((node = filer.nextNode()) != null)
      {
        obj = new ContentSource(this.Database);
        status = obj.read(filer, cc);
        if (status != FilerStatus.kOk)
          break;
        this.mContentSources.add(obj);
      }
      filer.seekOwner();
      return status;
    }
    public override FilerStatus write(CuiWriteFiler filer)
    {
      Node node = filer.createAndAddNode("ContentSources");
      filer.CurrentNode = node;
      FilerStatus status = FilerStatus.kOk;

      if (this.mContentSources != null)
      {
        foreach (CuiObject obj in this.mContentSources)
        {
          // Null entries are skipped, and the value returned below is the filer's status rather
          // than the last entry's.
          if (obj != null)
            status = obj.write(filer);
        }
      }
      filer.seekOwner();
      return filer.Status;
    }
    public override CuiObject clone(Database db)
    {
      ContentSources obj = new ContentSources(db);
      if (obj == null)
        return null;
      obj.copyFrom(this);
      return obj;
    }
    public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
    {
      if (!base.copyFrom(cuiObjSrc))
        return false;

      ContentSources contentSources = cuiObjSrc as ContentSources;
      // When bCopySubNode is false, the existing list is kept; otherwise it is replaced by clones
      // made in this database.
      if (contentSources.mContentSources != null && bCopySubNode)
      {
        this.mContentSources = new CuiObjectContainer();
        foreach (CuiObject obj in contentSources.mContentSources)
        {
          if (obj != null)
          {
            CuiObject obj2 = obj.clone(this.Database);
            if (obj2 != null)
              this.mContentSources.add(obj2);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// nIndex -1, or any index at or past the end, appends; for example, with two entries nIndex 0
    /// inserts before the first. Indexes below -1 and objects that are not ContentSource are
    /// ignored.
    /// </summary>
    public override void AddSubElement(CuiObject subElement, int nIndex = -1)
    {
      if (subElement == null || nIndex < -1)
        return;
      if (!(subElement is ContentSource))
        return;
      if (this.mContentSources == null)
        this.mContentSources = new CuiObjectContainer();
      if (nIndex >= this.mContentSources.ChildCount || nIndex == -1)
        this.mContentSources.add(subElement);
      else
        this.mContentSources.insertBefore(this.mContentSources[nIndex], subElement);
    }
    public override bool RemoveSubElement(CuiObject removeObj)
    {
      if (removeObj == null || this.mContentSources == null || !this.mContentSources.contains(removeObj))
        return false;
      this.mContentSources.remove(removeObj);
      return true;
    }
    public override bool canInsertCuiObject(CuiObject obj, bool bClone)
    {
      // Acceptance is decided by the Name property alone.
      if (obj == null)
        return false;
      if (obj.Name == "ContentSource")
        return true;
      return false;
    }
    public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
    {
      if (this.mContentSources == null)
        this.mContentSources = new CuiObjectContainer();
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
        // Removing first turns an insert of an existing entry into a move. If the object was not
        // in the list and this is a drop, a wclone copy is inserted instead.
        bool objIsRemoved = this.mContentSources.remove(obj);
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
      if (this.mContentSources.contains(objRef))
      {
        if (bForward)
          this.mContentSources.insertBefore(objRef, obj2);
        else
          this.mContentSources.insertAfter(objRef, obj2);
      }
      else
      {
        this.mContentSources.add(obj2);
      }
      this.ChangeModifiedRev(true);
      return true;
    }
    public override bool removeCuiObject(CuiObject obj)
    {
      // Modification is recorded only when the entry was present and removed.
      if (this.RemoveSubElement(obj))
      {
        this.ChangeModifiedRev(true);
        return true;
      }
      return false;
    }
    public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
    {

    }
  }
}
