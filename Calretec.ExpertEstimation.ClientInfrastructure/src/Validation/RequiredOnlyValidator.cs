using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using FluentValidation;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Validation
{
    /// <summary>
    /// Validates an imported row: every property marked [Required] must have a value (blank
    /// text counts as none). Subclasses add their own rules.
    /// </summary>
    public class RequiredOnlyValidator<TRow> : AbstractValidator<TRow>
    {
        private static readonly PropertyInfo[] RequiredProperties = typeof(TRow)
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetCustomAttribute<RequiredAttribute>() != null)
            .ToArray();

        public RequiredOnlyValidator()
        {
            RuleFor(row => row).Custom((row, context) =>
            {
                foreach (var property in RequiredProperties)
                {
                    var value = property.GetValue(row);
                    if (value == null || value is string text && string.IsNullOrWhiteSpace(text))
                    {
                        context.AddFailure(property.Name, $"{property.Name} is required.");
                    }
                }
            });
        }
    }

    /// <summary>
    /// Rules that check a value against a named list of allowed values, passed to the validator in
    /// the validation context's RootContextData under that name.
    /// </summary>
    public static class LookupValidationExtensions
    {
        /// <summary>
        /// The value must be one of the lookup's entries (compared trimmed, ignoring case). A blank
        /// value passes; a missing lookup fails every non-blank value.
        /// </summary>
        public static IRuleBuilderOptionsConditions<T, string> MustExistInLookup<T>(this IRuleBuilder<T, string> ruleBuilder, string lookupName)
        {
            return ruleBuilder.Custom((value, context) =>
            {
                if (string.IsNullOrWhiteSpace(value)) return;

                var entries = context.RootContextData.TryGetValue(lookupName, out var lookup)
                    ? lookup as IEnumerable<string>
                    : null;
                var found = entries != null && entries.Any(e => string.Equals(e?.Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase));
                if (!found)
                {
                    context.AddFailure(context.PropertyPath, $"'{value.Trim()}' was not found in {lookupName}.");
                }
            });
        }
    }
}
