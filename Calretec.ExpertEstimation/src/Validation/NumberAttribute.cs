/*
 * Checks that a value parses as a decimal within Validator's number limit, with null allowed only
 * when nullable. Derived attributes read IsNullable to let a nullable null through before their
 * own checks. The error text ignores the property name.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace Calretec.ExpertEstimation.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NumberAttribute : ValidationAttribute
    {
        private const string NumberErrorMessage = "Number must not exceed 14 digits";
        private readonly bool _isNullable;

        public NumberAttribute(bool isNullable)
        {
            _isNullable = isNullable;
        }

        public bool IsNullable => _isNullable;

        public override bool IsValid(object value)
        {
            return Validator.IsValidNumber(value, _isNullable);
        }

        public override string FormatErrorMessage(string name)
        {
            return NumberErrorMessage;
        }
    }
}
