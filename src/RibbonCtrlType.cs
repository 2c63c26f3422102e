/*
 * Kinds of ribbon control, with explicit int values 0 to 4.
 */
namespace RaltaRen
{
    public enum RibbonCtrlType : int
    {
        kRibbonControl = 0,
        kRibbonGalleryControl = 1,
        kRibbonButton = 2,
        kRibbonToggleButton =3,
        kRibbonDataBoundDropDown = 4,
    }
}
