/*
 * Names the five fingers of a hand, thumb through little.
 */
namespace LocalServiceManager
{
    public enum FingersEnum
    {
        thumb,
        index,
        middle,
        ring,
        little
    }
}
