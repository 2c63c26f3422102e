/*
 * Wraps a single CommonItems child under a "CommonConfiguration" XML element, and reads, writes
 * and deep-copies it through the CuiObject filer and clone protocol. read checks the base object,
 * verifies its own node name, moves down to the child (which must be "CommonItems"), hands off to
 * that child, and then moves back to the owner node. write mirrors this: it creates its own
 * element, makes it current, writes the child and steps back, so the caller's filer position is
 * unchanged.
 */
namespace RaltaRen
{
  using ZwXML;
  public class CommonConfiguration : CuiObject
  {
    protected CommonItems mCommonItems;



    public CommonItems CommonItems
    {
      get
      {
        return this.mCommonItems;
      }

      set
      {
        this.mCommonItems = value;
      }
    }

    public CommonConfiguration(Database db)
      : base(db)
    {
      this.mName = "CommonConfiguration";
    }

    /// <summary>
    /// Replaces any existing child with a fresh CommonItems for this object's database and
    /// initialises it.
    /// </summary>
    public void init()
    {
      mCommonItems = new CommonItems(Database);
      mCommonItems.init();

    }


    public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
    {
      FilerStatus status = FilerStatus.kOk;
      if ((status = base.read(filer, cc)) != FilerStatus.kOk)
        return status;
      Node node = filer.CurrentNode;
      if (node == null)
        return status;
      if (node.Name != "CommonConfiguration")
        return FilerStatus.kWrongObjectType;
      // Only one child node is consumed. If there is none, the object keeps its previous
      // CommonItems and the read still succeeds.
      node = filer.seekChild(1);
      if (node == null)
        return status;
      if (node.Name != "CommonItems")
        return FilerStatus.kWrongObjectType;
      mCommonItems = new CommonItems(Database);
      status = mCommonItems.read(filer, cc);

      // Moves the filer back to the parent so the caller's traversal continues at the right level.
      filer.seekOwner();
      return status;
    }

    public override FilerStatus write(CuiWriteFiler filer)
    {
      Node node = filer.createAndAddNode("CommonConfiguration");
      filer.CurrentNode = node;
      FilerStatus status = FilerStatus.kOk;

      // With no CommonItems, an empty CommonConfiguration element is written.
      if (mCommonItems != null)
      {
        status = mCommonItems.write(filer);
      }

      filer.seekOwner();
      return status;
    }
    public override CuiObject clone(Database db)
    {
      CommonConfiguration obj = new CommonConfiguration(db);
      if (obj == null)
        return null;
      obj.copyFrom(this);
      return obj;
    }
    public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
    {
      if (!base.copyFrom(cuiObjSrc))
        return false;
      CommonConfiguration sender = cuiObjSrc as CommonConfiguration;
      if (sender.mCommonItems != null)
      {
        // The child is cloned into this object's database rather than shared. If the source has no
        // child, the existing one here is kept.
        mCommonItems = sender.mCommonItems.clone(this.Database) as CommonItems;
      }
      return true;
    }
  }
}
