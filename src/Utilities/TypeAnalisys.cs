using System.Collections;
using System.Collections.Generic;

namespace Utilities
{
    /// <summary>
    /// Finds which properties the items of a list carry.
    /// </summary>
    public static class TypeAnalisys
    {
        /// <summary>
        /// Adds to used the path of each property ("Index", "Item.Subject") that is not null in at
        /// least one item, with the name of its type; with nested, also the properties of the values
        /// that are objects (not strings nor collections), under their owner's path. Returns whether
        /// it found any.
        /// </summary>
        public static bool Analyze(IEnumerable items, bool nested, ref SortedDictionary<string, string> used)
        {
            foreach (var item in items)
                Analyze(item, string.Empty, nested, used);
            return used.Count > 0;
        }

        private static void Analyze(object target, string prefix, bool nested, SortedDictionary<string, string> used)
        {
            foreach (var property in target.GetType().GetProperties())
            {
                var value = property.GetValue(target, null);
                if (value == null)
                    continue;
                var path = prefix + property.Name;
                used[path] = property.PropertyType.Name;
                if (nested && property.PropertyType.IsClass && !(value is string) && !(value is IEnumerable))
                    Analyze(value, path + ".", nested, used);
            }
        }
    }
}
