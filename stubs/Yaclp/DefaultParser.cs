// Stands in for Yaclp's DefaultParser: parses "/Name:value" (or "-Name=value") switches into the
// public settable properties of T, names matched without regard to case. A bare "/Name" sets a
// bool property to true. Unknown switches, bad values or missing required properties print the
// usage message and end the process.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Yaclp.Attributes;

namespace Yaclp
{
    public static class DefaultParser
    {
        public static T ParseOrExitWithUsageMessage<T>(string[] args) where T : new()
        {
            try
            {
                return Parse<T>(args);
            }
            catch (CommandLineParseException e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(UsageMessage<T>());
                Environment.Exit(1);
                throw;
            }
        }

        public static T Parse<T>(string[] args) where T : new()
        {
            var result = new T();
            var properties = Properties<T>();
            var seen = new HashSet<PropertyInfo>();

            foreach (var arg in args ?? new string[0])
            {
                if (arg.Length < 2 || (arg[0] != '/' && arg[0] != '-'))
                {
                    throw new CommandLineParseException("Unexpected argument '" + arg + "'.");
                }

                var body = arg.Substring(1);
                var separator = body.IndexOfAny(new[] { ':', '=' });
                var name = separator < 0 ? body : body.Substring(0, separator);
                var value = separator < 0 ? null : Unquote(body.Substring(separator + 1));

                var property = properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (property == null)
                {
                    throw new CommandLineParseException("Unknown parameter '" + name + "'.");
                }

                if (value == null)
                {
                    if (property.PropertyType != typeof(bool))
                    {
                        throw new CommandLineParseException("Parameter '" + property.Name + "' needs a value.");
                    }

                    value = bool.TrueString;
                }

                property.SetValue(result, ConvertValue(property, value));
                seen.Add(property);
            }

            var missing = properties.Where(p => !IsOptional(p) && !seen.Contains(p)).Select(p => p.Name).ToArray();
            if (missing.Length > 0)
            {
                throw new CommandLineParseException("Missing parameter(s): " + string.Join(", ", missing) + ".");
            }

            return result;
        }

        public static string UsageMessage<T>()
        {
            var parameters = Properties<T>()
                .Select(p => IsOptional(p) ? "[/" + p.Name + ":<" + p.PropertyType.Name + ">]" : "/" + p.Name + ":<" + p.PropertyType.Name + ">");
            return "Usage: " + AppDomain.CurrentDomain.FriendlyName + " " + string.Join(" ", parameters);
        }

        private static PropertyInfo[] Properties<T>() =>
            typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToArray();

        private static bool IsOptional(PropertyInfo property) =>
            property.GetCustomAttribute<ParameterIsOptionalAttribute>() != null;

        private static string Unquote(string value)
        {
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                return value.Substring(1, value.Length - 2);
            }

            return value;
        }

        private static object ConvertValue(PropertyInfo property, string value)
        {
            try
            {
                var converter = TypeDescriptor.GetConverter(property.PropertyType);
                return converter.ConvertFromString(null, CultureInfo.InvariantCulture, value);
            }
            catch (Exception e)
            {
                throw new CommandLineParseException("Value '" + value + "' is not valid for parameter '" + property.Name + "': " + e.Message);
            }
        }
    }

    public sealed class CommandLineParseException : Exception
    {
        public CommandLineParseException(string message)
            : base(message)
        {
        }
    }
}
