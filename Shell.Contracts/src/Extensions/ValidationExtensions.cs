namespace Calretec.ExpertEstimation.Shell.Contracts.Extensions
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    /// <summary>
    /// Runs the data annotation attributes of an object, every attribute on every property.
    /// </summary>
    public static class ValidationExtensions
    {
        public static bool Validate(this object item)
        {
            var context = new ValidationContext(item, serviceProvider: null, items: null);
            return Validator.TryValidateObject(item, context, new List<ValidationResult>(), validateAllProperties: true);
        }

        /// <summary>
        /// The error messages of every failed attribute; empty when the object is valid.
        /// </summary>
        public static IEnumerable<string> ValidateAndRetrieveResults(this object item)
        {
            var validationResults = new List<ValidationResult>();
            var context = new ValidationContext(item, serviceProvider: null, items: null);
            Validator.TryValidateObject(item, context, validationResults, validateAllProperties: true);
            return validationResults.Select(result => result.ErrorMessage).ToArray();
        }

        /// <summary>
        /// The first error message for one property, or an empty string when that property is valid.
        /// </summary>
        public static string ValidateProperty(this object item, string propertyName)
        {
            var property = item.GetType().GetProperty(propertyName);
            if (property == null)
            {
                return string.Empty;
            }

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
