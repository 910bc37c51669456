using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.Nancy.Metadata.Swagger.Model;

namespace Calretec.Nancy.Metadata.Swagger.Core
{
    /// <summary>
    /// Builds Swagger 2.0 schemas for response model types by reflection: primitives map to
    /// type/format, enums to their names, sequences to arrays, string-keyed dictionaries to objects
    /// with additionalProperties, and every other class to a definition (added once, referenced by
    /// $ref) listing its public readable properties.
    /// </summary>
    public static class SwaggerSchemaGenerator
    {
        public static SwaggerSchema GetSchema(Type type, IDictionary<string, SwaggerSchema> definitions)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;

            var primitive = GetPrimitiveSchema(type);
            if (primitive != null)
            {
                return primitive;
            }

            if (type.IsEnum)
            {
                return new SwaggerSchema { Type = "string", Enum = Enum.GetNames(type) };
            }

            var dictionaryValueType = GetDictionaryValueType(type);
            if (dictionaryValueType != null)
            {
                return new SwaggerSchema { Type = "object", AdditionalProperties = GetSchema(dictionaryValueType, definitions) };
            }

            var itemType = GetSequenceItemType(type);
            if (itemType != null)
            {
                return new SwaggerSchema { Type = "array", Items = GetSchema(itemType, definitions) };
            }

            var name = GetDefinitionName(type);
            if (!definitions.ContainsKey(name))
            {
                // Added before the properties are walked, so a type that refers to itself ends in a
                // $ref instead of recursing for ever.
                var definition = new SwaggerSchema { Type = "object", Properties = new SortedDictionary<string, SwaggerSchema>() };
                definitions[name] = definition;
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                {
                    definition.Properties[property.Name] = GetSchema(property.PropertyType, definitions);
                }
            }

            return new SwaggerSchema { Ref = "#/definitions/" + name };
        }

        private static SwaggerSchema GetPrimitiveSchema(Type type)
        {
            if (type == typeof(string) || type == typeof(char)) return new SwaggerSchema { Type = "string" };
            if (type == typeof(bool)) return new SwaggerSchema { Type = "boolean" };
            if (type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) || type == typeof(int)) return new SwaggerSchema { Type = "integer", Format = "int32" };
            if (type == typeof(uint) || type == typeof(long) || type == typeof(ulong)) return new SwaggerSchema { Type = "integer", Format = "int64" };
            if (type == typeof(float)) return new SwaggerSchema { Type = "number", Format = "float" };
            if (type == typeof(double) || type == typeof(decimal)) return new SwaggerSchema { Type = "number", Format = "double" };
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset)) return new SwaggerSchema { Type = "string", Format = "date-time" };
            if (type == typeof(TimeSpan)) return new SwaggerSchema { Type = "string" };
            if (type == typeof(Guid)) return new SwaggerSchema { Type = "string", Format = "uuid" };
            if (type == typeof(byte[])) return new SwaggerSchema { Type = "string", Format = "byte" };
            if (type == typeof(object)) return new SwaggerSchema { Type = "object" };
            return null;
        }

        private static Type GetDictionaryValueType(Type type)
        {
            var dictionary = new[] { type }.Concat(type.GetInterfaces())
                .FirstOrDefault(i => i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(IDictionary<,>) || i.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>)));
            return dictionary?.GetGenericArguments()[1];
        }

        private static Type GetSequenceItemType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }

            var enumerable = new[] { type }.Concat(type.GetInterfaces())
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if (enumerable != null)
            {
                return enumerable.GetGenericArguments()[0];
            }

            return typeof(IEnumerable).IsAssignableFrom(type) ? typeof(object) : null;
        }

        /// <summary>
        /// Generic types get their arguments in the name, e.g. PagedResult[Project] becomes
        /// PagedResultOfProject.
        /// </summary>
        private static string GetDefinitionName(Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }

            var baseName = type.Name.Substring(0, type.Name.IndexOf('`'));
            return baseName + "Of" + string.Join("And", type.GetGenericArguments().Select(GetDefinitionName));
        }
    }
}
