/*
 * Delegates to Validator.IsValidPercentage, which accepts numbers strictly between -10 and 10, so
 * 9.99 passes and 10 fails. Null passes only when nullable, and the error text is the same
 * whatever the property name.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace Calretec.ExpertEstimation.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PercentageAttribute : ValidationAttribute
    {
        private const string PercentageErrorMessage = "Number must not exceed 3 digits";
        private readonly bool _isNullable;

        public PercentageAttribute(bool isNullable)
        {
            _isNullable = isNullable;
        }

        public bool IsNullable => _isNullable;

        public override bool IsValid(object value)
        {
            return Validator.IsValidPercentage(value, _isNullable);
        }

        public override string FormatErrorMessage(string name)
        {
            return PercentageErrorMessage;
        }
    }
}
