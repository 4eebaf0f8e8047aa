/*
 * Five text modes; DontModify has value zero, so it is the default.
 */
namespace Pelrano
{
    public enum StringModification
    {
        DontModify,
        ToTitle,
        ToUpperFirst,
        ToUpper,
        ToLower,
    }
}
