/*
 * Extension method that walks a type's base class chain looking for a given open generic type
 * definition.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class ReflectionExtensions
    {
        public static bool IsSubclassOfGenericType(this Type subType, Type genericType)
        {
            var found = false;
            // The walk starts with the type itself and stops at object or null, so interfaces are
            // never checked.
            for (; subType != typeof(object) && subType != null; subType = subType.BaseType)
            {
                // genericType must be an open definition such as typeof(List<>). For a class Foo
                // derived from List<int>, step two matches List<int>, whose definition is List<>,
                // so the result is true.
                if (subType.IsGenericType && subType.GetGenericTypeDefinition() == genericType)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }
    }
}
