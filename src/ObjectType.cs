/*
 * Two object kinds: kTabletMenu as 0 and kTabletMenuItem as 1.
 */
namespace RaltaRen
{
    public enum ObjectType : int
    {
        kTabletMenu,
        kTabletMenuItem,
    }
}
