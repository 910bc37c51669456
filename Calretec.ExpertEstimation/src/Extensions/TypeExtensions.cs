using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// True when the type, one of its base types or one of its interfaces is a closed form of
        /// the given open generic type, e.g. a controller service for IControllerService&lt;&gt;.
        /// </summary>
        public static bool IsAssignableToGeneric(this Type type, Type openGenericType)
        {
            if (type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == openGenericType))
            {
                return true;
            }

            for (var current = type; current != null; current = current.BaseType)
            {
                if (current.IsGenericType && current.GetGenericTypeDefinition() == openGenericType)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
