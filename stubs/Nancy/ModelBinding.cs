// Stand-in for Nancy 1.x: Nancy.ModelBinding (this.Bind<T>() in modules), binding a model from
// a JSON body, form fields, route captures and the query string.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Nancy.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nancy.ModelBinding
{
    public class ModelBindingException : Exception
    {
        public ModelBindingException(Type boundType, string message, Exception inner = null)
            : base($"Unable to bind to type: {boundType}. {message}", inner)
        {
            BoundType = boundType;
        }

        public Type BoundType { get; }
    }

    public static class ModuleExtensions
    {
        /// <summary>
        /// Builds a TModel from the request. A JSON body (content type application/json, or no
        /// content type and a body starting with '{' or '[') is read first; then each public
        /// writable property or field that the body did not set is taken from the form fields,
        /// else the route captures, else the query string (names compared without regard to
        /// case; lists from comma-separated values). Values that do not convert throw
        /// ModelBindingException.
        /// </summary>
        public static TModel Bind<TModel>(this INancyModule module)
        {
            return (TModel)Bind(module.Context, typeof(TModel));
        }

        public static object Bind(NancyContext context, Type type)
        {
            var request = context.Request;
            var body = request.ReadBodyText();
            var contentType = request.Headers.ContentType;
            var trimmed = body.TrimStart();
            // A body counts as JSON by its content type, or, with no content type, when it starts
            // with '{' or '['. Any other body, XML included, is never deserialized here. Nancy's
            // default body deserializers pick JSON or XML by content type alone.
            var isJson = trimmed.Length > 0 &&
                         (DefaultJsonSerializer.IsJsonType(contentType) ||
                          (contentType.Length == 0 && (trimmed[0] == '{' || trimmed[0] == '[')));

            JToken token = null;
            if (isJson)
            {
                try
                {
                    token = JToken.Parse(body);
                }
                catch (JsonException e)
                {
                    throw new ModelBindingException(type, "The body is not valid JSON.", e);
                }
            }

            if (IsSimple(type) || IsCollection(type))
            {
                if (token != null)
                {
                    return ToObject(token, type);
                }
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            object model;
            var setByBody = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (token is JObject jObject)
            {
                model = ToObject(jObject, type);
                foreach (var property in jObject.Properties())
                {
                    setByBody.Add(property.Name);
                }
            }
            else
            {
                model = CreateInstance(type);
            }

            var fields = CollectFields(context);
            foreach (var member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                Type memberType;
                Action<object> setter;
                if (member is PropertyInfo property && property.CanWrite && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0)
                {
                    memberType = property.PropertyType;
                    setter = v => property.SetValue(model, v);
                }
                else if (member is FieldInfo field && !field.IsInitOnly)
                {
                    memberType = field.FieldType;
                    setter = v => field.SetValue(model, v);
                }
                else
                {
                    continue;
                }

                if (setByBody.Contains(member.Name) || !fields.TryGetValue(member.Name, out var text))
                {
                    continue;
                }

                try
                {
                    setter(ConvertField(text, memberType));
                }
                catch (Exception e) when (!(e is ModelBindingException))
                {
                    throw new ModelBindingException(type, $"The value '{text}' of '{member.Name}' is not a {memberType.Name}.", e);
                }
            }

            return model;
        }

        private static Dictionary<string, string> CollectFields(NancyContext context)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            void AddFrom(object bag)
            {
                if (bag is DynamicDictionary dictionary)
                {
                    foreach (var key in dictionary.Keys)
                    {
                        fields[key] = ((DynamicDictionaryValue)dictionary[key]).ToString();
                    }
                }
            }
            // Later sources win: query string, then route captures, then form fields.
            AddFrom(context.Request.Query);
            AddFrom(context.Parameters);
            AddFrom(context.Request.Form);
            return fields;
        }

        private static object ConvertField(string text, Type type)
        {
            if (type.IsArray || (IsCollection(type) && type.IsGenericType))
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var parts = string.IsNullOrEmpty(text) ? new string[0] : text.Split(',');
                var array = Array.CreateInstance(elementType, parts.Length);
                for (var i = 0; i < parts.Length; i++)
                {
                    array.SetValue(DynamicDictionaryValue.ConvertValue(parts[i].Trim(), elementType), i);
                }
                if (type.IsArray)
                {
                    return array;
                }
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (var item in array)
                {
                    list.Add(item);
                }
                return list;
            }
            return DynamicDictionaryValue.ConvertValue(text, type);
        }

        private static object ToObject(JToken token, Type type)
        {
            try
            {
                return token.ToObject(type);
            }
            catch (Exception e)
            {
                throw new ModelBindingException(type, "The JSON body does not fit the type.", e);
            }
        }

        private static object CreateInstance(Type type)
        {
            return type.GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(type)
                : FormatterServices.GetUninitializedObject(type);
        }

        private static bool IsSimple(Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(Guid) ||
                   t == typeof(DateTime) || t == typeof(DateTimeOffset) || t == typeof(TimeSpan);
        }

        private static bool IsCollection(Type type)
        {
            return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type);
        }
    }
}
