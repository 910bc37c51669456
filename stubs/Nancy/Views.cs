// Stand-in for Nancy 1.x view rendering (Razor engine): Nancy.ViewEngines.Razor.HtmlHelpers<T>,
// IHtmlString, NonEncodedHtmlString, and a small template renderer used in place of Razor.
//
// Views are plain HTML files (.cshtml, .html, .htm or .sshtml, found through the view location
// conventions) with two kinds of substitution:
//   @Model.Name or @Model.A.B   the model's property (or dictionary key), HTML-encoded;
//                               nothing when the model or a link in the chain is null.
//   @Html.Name()                a parameterless method of HtmlHelpers<object> or an extension
//                               method on it from any loaded assembly; an IHtmlString result is
//                               written as it is, anything else HTML-encoded.
//   @@                          a literal '@'.
// Lines holding only a Razor directive (@inherits, @model, @using) are dropped. Any other '@' is
// left as it is. Razor code blocks (@{ }, @if, layouts) are not supported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Nancy.Conventions;
using Nancy.ViewEngines.Razor;

namespace Nancy.ViewEngines.Razor
{
    public interface IHtmlString
    {
        string ToHtmlString();
    }

    public class NonEncodedHtmlString : IHtmlString
    {
        private readonly string _value;

        public NonEncodedHtmlString(string value)
        {
            _value = value;
        }

        public string ToHtmlString()
        {
            return _value;
        }

        public override string ToString()
        {
            return _value;
        }
    }

    /// <summary>
    /// Has only Model, Context and Raw, unlike Nancy's Razor HtmlHelpers, which also offers
    /// Partial, AntiForgeryToken, the view engine and the render context; any other helper a view
    /// calls has to be an extension method on HtmlHelpers&lt;object&gt;.
    /// </summary>
    public class HtmlHelpers<TModel>
    {
        /// <summary>
        /// Takes the model and the NancyContext directly, unlike Nancy's Razor HtmlHelpers, whose
        /// constructor takes the view engine, the render context and the model; Render makes one
        /// for each call, with the model it was given.
        /// </summary>
        public HtmlHelpers(TModel model, NancyContext context)
        {
            Model = model;
            Context = context;
        }

        public TModel Model { get; }

        public NancyContext Context { get; }

        public IHtmlString Raw(string text)
        {
            return new NonEncodedHtmlString(text);
        }
    }
}

namespace Nancy.ViewEngines
{
    public class ViewNotFoundException : Exception
    {
        public ViewNotFoundException(string viewName, IEnumerable<string> triedLocations)
            : base($"Unable to locate view '{viewName}'. Tried: {string.Join(", ", triedLocations)}")
        {
            ViewName = viewName;
        }

        public string ViewName { get; }
    }

    public static class SimpleViewRenderer
    {
        private static readonly string[] Extensions = { ".cshtml", ".html", ".htm", ".sshtml", "" };
        private static readonly Regex Directive = new Regex(@"^[ \t]*@(inherits|model|using)\s[^\r\n]*(\r?\n|$)", RegexOptions.Compiled | RegexOptions.Multiline);
        private static readonly Regex Token = new Regex(@"@@|@Model(?:\.[A-Za-z_][A-Za-z0-9_]*)*|@Html\.([A-Za-z_][A-Za-z0-9_]*)\(\)", RegexOptions.Compiled);

        /// <summary>The file of the first location that exists, or throws ViewNotFoundException.</summary>
        public static string Locate(string viewName, object model, ViewLocationContext locationContext, NancyConventions conventions, string rootPath)
        {
            var tried = new List<string>();
            foreach (var convention in conventions.ViewLocationConventions)
            {
                var location = convention(viewName, model, locationContext);
                if (string.IsNullOrEmpty(location))
                {
                    continue;
                }
                foreach (var extension in Extensions)
                {
                    var candidate = location + extension;
                    tried.Add(candidate);
                    var file = FileLookup.Find(rootPath, candidate);
                    if (file != null)
                    {
                        return file;
                    }
                }
            }
            throw new ViewNotFoundException(viewName, tried);
        }

        public static string Render(string template, object model, NancyContext context)
        {
            var html = new HtmlHelpers<object>(model, context);
            template = Directive.Replace(template, string.Empty);
            return Token.Replace(template, match =>
            {
                var text = match.Value;
                if (text == "@@")
                {
                    return "@";
                }
                if (text.StartsWith("@Html."))
                {
                    return Write(CallHelper(html, match.Groups[1].Value));
                }
                object value = model;
                foreach (var member in text.Split('.').Skip(1))
                {
                    if (value == null)
                    {
                        break;
                    }
                    value = GetMember(value, member);
                }
                return Write(value);
            });
        }

        private static string Write(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is IHtmlString htmlString)
            {
                return htmlString.ToHtmlString();
            }
            return WebUtility.HtmlEncode(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }

        private static object GetMember(object target, string name)
        {
            if (target is IDictionary<string, object> dictionary)
            {
                var key = dictionary.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
                return key == null ? null : dictionary[key];
            }
            if (target is DynamicDictionary dynamicDictionary)
            {
                return ((DynamicDictionaryValue)dynamicDictionary[name]).Value;
            }
            if (target is DynamicDictionaryValue dynamicValue)
            {
                return dynamicValue.Value == null ? null : GetMember(dynamicValue.Value, name);
            }

            var type = target.GetType();
            var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property != null)
            {
                return property.GetValue(target);
            }
            var field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (field != null)
            {
                return field.GetValue(target);
            }
            throw new InvalidOperationException($"The view model {type.Name} has no member '{name}'.");
        }

        private static object CallHelper(HtmlHelpers<object> html, string name)
        {
            var instance = typeof(HtmlHelpers<object>).GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (instance != null)
            {
                return instance.Invoke(html, null);
            }

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types.Where(t => t.IsAbstract && t.IsSealed))
                {
                    var method = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                        .FirstOrDefault(m => m.Name == name &&
                                             m.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false) &&
                                             m.GetParameters().Length == 1 &&
                                             m.GetParameters()[0].ParameterType == typeof(HtmlHelpers<object>));
                    if (method != null)
                    {
                        try
                        {
                            return method.Invoke(null, new object[] { html });
                        }
                        catch (TargetInvocationException e) when (e.InnerException != null)
                        {
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                            throw;
                        }
                    }
                }
            }
            throw new InvalidOperationException($"No HTML helper '{name}()' was found.");
        }
    }
}
