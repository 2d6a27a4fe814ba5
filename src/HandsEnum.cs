/*
 * Names the two hands; right is the default zero value.
 */
namespace LocalServiceManager
{
    public enum HandsEnum
    {
        right,
        left
    }
}
