/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace Assets.Script.Common
{
    class EnumCollection
    {
    }
}
