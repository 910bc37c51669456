using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Calretec.ExpertEstimation
{
    /// <summary>
    /// Argument checks that throw when an argument is not usable.
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Throws ArgumentException when the value is null or empty.
        /// </summary>
        public static void AgainstNullOrEmpty(string value, string parameterName)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException($"{parameterName} must not be null or empty.", parameterName);
            }
        }

        /// <summary>
        /// Throws ArgumentException when the value the expression reads (e.g. () => projectId) is
        /// the default of its type, such as Guid.Empty.
        /// </summary>
        public static void AgainstDefaultValue<T>(Expression<Func<T>> argument)
        {
            var value = argument.Compile()();
            if (EqualityComparer<T>.Default.Equals(value, default(T)))
            {
                var name = NameOf(argument);
                throw new ArgumentException($"{name} must not be the default value.", name);
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the value the expression reads is below zero.
        /// </summary>
        public static void AgainstNegative<T>(Expression<Func<T>> argument) where T : IComparable<T>
        {
            var value = argument.Compile()();
            if (value != null && value.CompareTo(default(T)) < 0)
            {
                var name = NameOf(argument);
                throw new ArgumentOutOfRangeException(name, value, $"{name} must not be negative.");
            }
        }

        private static string NameOf<T>(Expression<Func<T>> argument)
        {
            return (argument.Body as MemberExpression)?.Member.Name ?? argument.Body.ToString();
        }
    }
}
