/*
 * Defines JSON node kinds and the text output modes, compact or indented.
 */
using System;

namespace Garnodor.UtilJson
{
    public enum JSONNodeType
    {
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7,
        /// <summary>
        /// Custom is 0xFF, outside the 1–7 range of the other kinds.
        /// </summary>
        Custom = 0xFF,
    }
    public enum JSONTextMode
    {
        Compact,
        Indent
    }
}
