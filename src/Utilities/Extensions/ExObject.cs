using System.Globalization;
using System.Reflection;

namespace Utilities.Extensions
{
    /// <summary>
    /// Late-bound calls by name, as COM interop code makes them: through Type.InvokeMember with the en-US
    /// culture (LCID 1033), so the host reads numbers and names the same whatever the user's locale.
    /// Also reads a value through a path of properties.
    /// </summary>
    public static class ExObject
    {
        static readonly CultureInfo EnUs = new CultureInfo(1033);

        /// <summary>
        /// Sets a property; args are its index arguments, if any, then the value. Returns null.
        /// </summary>
        public static object SetPropertyInternational(this object target, string name, params object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.SetProperty, null, target, args, EnUs);
        }

        /// <summary>
        /// Gets a property (args are its index arguments; null for none) or, as a COM property get does,
        /// calls a method of that name (such as "AutoFit") and returns its result.
        /// </summary>
        public static object GetPropertyInternational(this object target, string name, params object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty | BindingFlags.InvokeMethod, null, target, args, EnUs);
        }

        /// <summary>
        /// The value at the end of a path of properties ("Item.Subject"); null when a step on the way is null.
        /// </summary>
        public static object GetNestedProperty(this object target, string path)
        {
            foreach (var name in path.Split('.'))
            {
                if (target == null)
                    return null;
                target = target.GetType().GetProperty(name).GetValue(target, null);
            }
            return target;
        }
    }
}
