/*
 * Runs DataAnnotations validation on any object with validateAllProperties set, so every property
 * attribute is checked, not only Required. Callers get a pass/fail flag, an
 * ExpertEstimationValidationResult holding the failures and the flag, or the first error for one
 * property. One overload places a collection in the validation context so that attributes can read
 * it back through GetValidationSet.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Validation;
using Validator = System.ComponentModel.DataAnnotations.Validator;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ValidationExtensions
    {
        /// <summary>
        /// Discards the individual failures and returns only whether the object passed.
        /// </summary>
        public static bool Validate(this object item)
        {
            var validationResults = new Collection<ValidationResult>();
            var context = new ValidationContext(item, serviceProvider: null, items: null);

            return Validator.TryValidateObject(item, context, validationResults, validateAllProperties: true);
        }

        public static ExpertEstimationValidationResult ValidateAndRetrieveResults(this object item)
        {
            var validationResults = new Collection<ValidationResult>();
            var context = new ValidationContext(item, serviceProvider: null, items: null);

            var result = Validator.TryValidateObject(item, context, validationResults, validateAllProperties: true);

            return new ExpertEstimationValidationResult(validationResults.ToArray(), result);
        }

        /// <summary>
        /// The collection is stored under the "set" key, and GetValidationSet reads that same key,
        /// so the two strings must match.
        /// </summary>
        public static ExpertEstimationValidationResult ValidateAndRetrieveResults<T>(this object item, IEnumerable<T> set)
        {
            var validationResults = new Collection<ValidationResult>();
            var validationSet = new Dictionary<object, object> { { "set", set } };
            var context = new ValidationContext(item, serviceProvider: null, items: validationSet);

            var result = Validator.TryValidateObject(item, context, validationResults, validateAllProperties: true);

            return new ExpertEstimationValidationResult(validationResults.ToArray(), result);
        }

        /// <summary>
        /// Returns an empty sequence when no items dictionary exists, when no set was stored, or
        /// when the stored value cannot be cast to IEnumerable of T. A validator asking for the
        /// wrong element type therefore sees no items instead of an error.
        /// </summary>
        public static IEnumerable<T> GetValidationSet<T>(this ValidationContext context)
        {
            if (context.Items == null || !context.Items.ContainsKey("set"))
            {
                return Enumerable.Empty<T>();
            }

            return context.Items["set"] as IEnumerable<T> ?? Enumerable.Empty<T>();
        }

        /// <summary>
        /// Only the attributes on the named property run, not class-level ones. The method returns
        /// the first error message, or an empty string when the property is valid.
        /// </summary>
        public static string ValidateProperty(this object item, string propertyName)
        {
            var property = item.GetType().GetProperty(propertyName);
            var validationResults = new List<ValidationResult>();
            var context = new ValidationContext(item, serviceProvider: null, items: null) { MemberName = propertyName };

            if (!Validator.TryValidateProperty(property.GetValue(item, null), context, validationResults))
            {
                return validationResults.First().ErrorMessage;
            }

            return string.Empty;
        }
    }
}
