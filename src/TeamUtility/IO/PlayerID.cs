/*
 * Four player identifiers, named One through Four, in order.
 */
namespace TeamUtility.IO
{
    public enum PlayerID
    {
        One,
        Two,
        Three,
        Four
    }
}
