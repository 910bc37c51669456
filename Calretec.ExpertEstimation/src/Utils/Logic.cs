using System;
using System.Linq.Expressions;
using System.Text;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Utils
{
    /// <summary>
    /// Records differences between two objects as lines of "prefix, name: value" text, one builder
    /// per side.
    /// </summary>
    public class Logic : ILogic
    {
        public Logic()
        {
            FirstItemDifferences = new StringBuilder();
            SecondItemDifferences = new StringBuilder();
            FormatString = "{0}{1}: {2}";
        }

        public StringBuilder FirstItemDifferences { get; private set; }
        public StringBuilder SecondItemDifferences { get; private set; }
        public string FormatString { get; set; }

        /// <summary>
        /// Used to compare properties between two objects along with ability for strings to check for white space.
        /// </summary>
        /// <typeparam name="T">Type of property being compared</typeparam>
        /// <param name="propertyA">The original (existing) objects property value</param>
        /// <param name="propertyB">The new objects property value</param>
        /// <param name="prefix">Any string value to be prefixed for the difference property</param>
        /// <param name="mappedPropertyName">A mapped display name that doesn't match a property for the difference logging</param>
        /// <param name="alternateDisplayValuePropertyA">A mapped display name that instead of the property name (returns first)</param>
        /// <param name="alternateDisplayValuePropertyB">A mapped display name that instead of the property name (returns second)</param>
        public bool AreNotEqual<T>(Expression<Func<T>> propertyA, Expression<Func<T>> propertyB, string prefix = "", string mappedPropertyName = "", string alternateDisplayValuePropertyA = "", string alternateDisplayValuePropertyB = "")
        {
            // The first expression must be a member access such as () => x.Name; its member name
            // labels the difference.
            var propExpressionA = propertyA.Body as MemberExpression;

            if (propExpressionA == null)
            {
                throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
            }

            var propertyName = mappedPropertyName.IsNullOrWhiteSpace() ? propExpressionA.Member.Name : mappedPropertyName;

            var firstPropertyValue = propertyA.Compile().Invoke();
            var secondPropertyValue = propertyB.Compile().Invoke();
            // Despite its name this variable is true when the values are equal, and the method
            // returns its negation.
            var areNotEqual =
                ReferenceEquals(firstPropertyValue, secondPropertyValue)
                || (firstPropertyValue != null
                && firstPropertyValue.Equals(secondPropertyValue));

            if (typeof(T) == typeof(string))
            {
                var a = firstPropertyValue as string;
                var b = secondPropertyValue as string;
                // For strings, null and empty count as the same, so "" against null is no change.
                areNotEqual |= a.IsNullOrEmpty() && b.IsNullOrEmpty();
            }

            // On a change both display values are recorded; null shows as empty, and an alternate
            // display value replaces the real one.
            if (!areNotEqual)
            {
                AddDifference(
                    propertyName,
                    firstPropertyValue == null ? string.Empty : (alternateDisplayValuePropertyA.IsNotNullOrWhiteSpace() ? alternateDisplayValuePropertyA : firstPropertyValue.ToString()),
                    secondPropertyValue == null ? string.Empty : (alternateDisplayValuePropertyB.IsNotNullOrWhiteSpace() ? alternateDisplayValuePropertyB : secondPropertyValue.ToString()),
                    prefix);
            }

            return !areNotEqual;
        }

        /// <summary>
        /// Used to compare an original nullable value to a non-null string.
        /// </summary>
        /// <param name="propertyA">The original (existing) objects property value</param>
        /// <param name="propertyBValue">The new objects property value</param>
        /// <param name="prefix">Any string value to be prefixed for the difference property</param>
        public bool AreNotEqual<T>(Expression<Func<T?>> propertyA, string propertyBValue, string prefix = "") where T : struct
        {
            var propExpressionA = propertyA.Body as MemberExpression;

            if (propExpressionA == null)
            {
                throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
            }

            T? firstPropertyValue = propertyA.Compile().Invoke();
            string secondPropertyValue = propertyBValue;
            // Missing on both sides, a null value and a null or empty string, counts as no change.
            if (secondPropertyValue.IsNullOrEmpty() && !firstPropertyValue.HasValue)
            {
                return false;
            }

            // The string must match the value's ToString exactly, so "1.0" against 1 counts as
            // changed.
            var areNotEqual = !secondPropertyValue.IsNullOrEmpty() && firstPropertyValue.HasValue && secondPropertyValue.Equals(firstPropertyValue.ToString());
            if (!areNotEqual)
            {
                AddDifference(propExpressionA.Member.Name, firstPropertyValue.ToString(), secondPropertyValue, prefix);
            }

            return !areNotEqual;
        }

        /// <summary>
        /// Adds the parameters into the comparison string builders using the specific formats.,
        /// </summary>
        /// <param name="propertyName">The property name for the comparison</param>
        /// <param name="firstItemValue">The original (existing) objects property value</param>
        /// <param name="secondItemValue">The new objects property value</param>
        /// <param name="prefix">Any string value to be prefixed for the difference property</param>
        public void AddDifference(string propertyName, string firstItemValue, string secondItemValue, string prefix = "")
        {
            // A space follows a non-blank prefix; the format "{0}{1}: {2}" then gives "Cost Rate:
            // 5".
            var prefixString = prefix.IsNullOrWhiteSpace() ? prefix : prefix + " ";
            FirstItemDifferences.AppendLine(FormatString.FormatWith(prefixString, propertyName, firstItemValue));
            SecondItemDifferences.AppendLine(FormatString.FormatWith(prefixString, propertyName, secondItemValue));
        }

        public void ClearDifferences()
        {
            // Both sides are cleared together so their lines stay paired.
            FirstItemDifferences.Clear();
            SecondItemDifferences.Clear();
        }
    }
}
