/*
 * Shorthand extension methods to test for, and fetch, a custom attribute of type T on properties,
 * methods, types, members and enum values. All of them return null from the Get methods when the
 * attribute is absent. The enum versions first find the enum field named by the value, then read
 * the attributes on that field.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class CustomAttributeExtensions
    {
        #region PropertyInfo

        public static bool HasAttribute<T>(this PropertyInfo info) where T : Attribute
        {
            // Uses the Attribute.IsDefined overload for members, which also looks at inherited
            // declarations by default.
            return Attribute.IsDefined(info, typeof(T));
        }

        public static T GetAttribute<T>(this PropertyInfo info) where T : Attribute
        {
            // The cast with as turns a missing attribute into null.
            return Attribute.GetCustomAttribute(info, typeof(T)) as T;
        }

        #endregion

        #region MethodInfo

        public static bool HasAttribute<T>(this MethodInfo info) where T : Attribute
        {
            return Attribute.IsDefined(info, typeof(T));
        }

        public static T GetAttribute<T>(this MethodInfo info) where T : Attribute
        {
            return Attribute.GetCustomAttribute(info, typeof(T)) as T;
        }

        #endregion

        #region Types

        public static bool HasAttribute<T>(this Type type) where T : Attribute
        {
            return Attribute.IsDefined(type, typeof(T));
        }

        public static T GetAttribute<T>(this Type type) where T : Attribute
        {
            return Attribute.GetCustomAttribute(type, typeof(T)) as T;
        }

        #endregion

        #region MemberInfo

        public static bool HasAttribute<T>(this MemberInfo info) where T : Attribute
        {
            return Attribute.IsDefined(info, typeof(T));
        }

        public static T GetAttribute<T>(this MemberInfo info) where T : Attribute
        {
            return Attribute.GetCustomAttribute(info, typeof(T)) as T;
        }

        #endregion

        #region Enum

        /// <summary>
        /// Finds the field by value.ToString(). A value that is not a single named member, such as
        /// a combined flags value, gives no match, and First then throws InvalidOperationException.
        /// </summary>
        public static bool HasAttribute<T>(this Enum value) where T : Attribute
        {
            return value.GetType().GetMember(value.ToString()).First().HasAttribute<T>();
        }

        public static T GetCustomAttribute<T>(this Enum value) where T : Attribute
        {
            var memberInfo = value.GetType().GetMember(value.ToString()).First();
            // Passes false, so attributes are read from the enum field alone, without searching
            // inheritance.
            return memberInfo.GetCustomAttribute<T>(false);
        }

        /// <summary>
        /// Returns an empty sequence, not null, when the field has no attribute of type T.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> GetCustomAttributes<T>(this Enum value) where T : Attribute
        {
            var memberInfo = value.GetType().GetMember(value.ToString()).First();
            return memberInfo.GetCustomAttributes<T>(false);
        }

        #endregion
    }
}
