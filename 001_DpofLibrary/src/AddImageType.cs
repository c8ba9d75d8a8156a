/*
 * Picks how DpofWriter.AddImage places an image: copy, move, or list only.
 */
namespace DpofLibrary
{
    public enum AddImageType
    {
        Copy = 0,
        Move = 1,
        PlaceHolder = 2,
    }
}
