/*
 * Exposes read-only information text paired with a title string.
 */
namespace RaltaRen
{
    public interface ICuiInformation
    {
        string Information { get; }
        string InfoTitle { get; }
    }
}
