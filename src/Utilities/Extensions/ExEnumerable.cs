using System;
using System.Collections.Generic;
using System.Text;

namespace Utilities.Extensions
{
    public static class ExEnumerable
    {
        /// <summary>
        /// Appends the items to seed, one a line (no line break after the last).
        /// </summary>
        public static StringBuilder AppendItems<T>(this IEnumerable<T> items, StringBuilder seed)
        {
            return seed.Append(string.Join(Environment.NewLine, items));
        }
    }
}
