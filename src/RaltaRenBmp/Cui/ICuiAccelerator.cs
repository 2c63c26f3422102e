/*
 * Describes one accelerator as CUI data with editable status, name and main key, plus read-only
 * type and source.
 */
namespace RaltaRen
{
    public interface ICuiAccelerator : ICuiData
    {
        eAcceleratorStatus StatusProp { get; set; }
        string NameProp { get; set; }
        string MainKeyProp { get; set; }
        eAcceleratorType TypeProp { get; }
        string SourceProp { get; }
        ICuiAcceleratorCollection ParentObject { get; set; }
    }
}
