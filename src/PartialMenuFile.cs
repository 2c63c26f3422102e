/*
 * Represents one partial menu file reference and maps it to the text of a "PartialMenuFile" XML
 * element. The stored value is whatever CommonItems.addPartialCuix put there, either a bare file
 * name or a path, and CommonItems compares it by its file-name part. read checks the node name
 * after the base read and takes the element content; write adds an element without moving the
 * filer's current node.
 */
namespace RaltaRen
{
  using ZwXML;
  public class PartialMenuFile : CuiObject
  {
    public string StrContent 
    { get { return this.Value; } set { this.Value = value; } }
    public PartialMenuFile(Database db)
      : base(db)
    {
      this.mName = "PartialMenuFile";
    }

    public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
    {
      FilerStatus status = FilerStatus.kOk;
      if ((status = base.read(filer, cc)) != FilerStatus.kOk)
        return status;
      Node node = filer.CurrentNode;
      if (node == null)
        return status;
      if (node.Name != "PartialMenuFile")
        return FilerStatus.kWrongObjectType;
      // The content is stored directly in the field, bypassing the Value setter.
      mValue = node.Content;
      return status;
    }

    public override FilerStatus write(CuiWriteFiler filer)
    {
      // The new element is not made current, so the caller's filer position is unchanged.
      Node node = filer.createAndAddNode("PartialMenuFile");
      node.Content = Value;
      return filer.Status;
    }
    public override CuiObject clone(Database db)
    {
      PartialMenuFile obj = new PartialMenuFile(db);
      if (obj == null)
        return null;
      obj.copyFrom(this);
      return obj;
    }
    public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
    {
      // No extra state beyond the base object needs copying.
      if (!base.copyFrom(cuiObjSrc))
        return false;
      return true;
    }
  }
}
