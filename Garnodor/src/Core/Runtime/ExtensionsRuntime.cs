using System;
using UnityEngine;

namespace Garnodor.Core.Runtime
{
    public static class ExtensionsRuntime
    {
        /// <summary>
        /// Applies func to value, so a step can be chained onto an expression.
        /// </summary>
        public static R x<T, R>(this T value, Func<T, R> func)
        {
            return func(value);
        }

        /// <summary>
        /// The part of rect that scale selects, scale given in 0..1 of the rect: (0, 0, 1, 1) is
        /// the whole rect.
        /// </summary>
        public static Rect FitScale(this Rect rect, Rect scale)
        {
            return new Rect(rect.x + scale.x * rect.width, rect.y + scale.y * rect.height,
                rect.width * scale.width, rect.height * scale.height);
        }

        /// <summary>
        /// The leading "key": value entry through its top-level comma, quotes, braces and brackets
        /// inside it kept whole; the whole rest when there is no such comma.
        /// </summary>
        public static string NextScope(this string value)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (quoted)
                {
                    if (c == '\\')
                    {
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == '{' || c == '[')
                {
                    depth++;
                }
                else if (c == '}' || c == ']')
                {
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    return value.Substring(0, i + 1);
                }
            }

            return value;
        }
    }
}
