/*
 * Reflection-based property lookup and null checks that work on any object.
 */
using System.Reflection;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ObjectExtensions
    {
        public static object GetPropertyValue(this object src, string propName)
        {
            var prop = src.GetType().GetProperty(propName);
            // A name with no matching public property gives null instead of throwing.
            return prop == null ? (object)null : prop.GetValue(src);
        }

        public static bool IsNotNull(this object src)
        {
            return src != null;
        }
        public static bool IsNull(this object src)
        {
            return src == null;
        }
    }
}
