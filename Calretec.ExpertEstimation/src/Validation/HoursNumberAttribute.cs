/*
 * Limits a number to the range -24 to 24 inclusive, on top of the base check for parsing and digit
 * limits.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.Validation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class HoursNumberAttribute : NumberAttribute
    {
        public HoursNumberAttribute(bool isNullable)
            : base(isNullable)
        {
        }

        public override string FormatErrorMessage(string name)
        {
            return "Value must be between -24 and +24";
        }

        public override bool IsValid(object value)
        {
            // When the attribute is not nullable, the base check has already failed a null value.
            // A nullable null passes here, and any other value goes to the range test, where 24
            // passes and 24.5 fails.
            if (!base.IsValid(value))
            {
                return false;
            }

            if (IsNullable && value == null)
            {
                return true;
            }

            return Convert.ToDecimal(value) >= -24 && Convert.ToDecimal(value) <= 24;
        }
    }
}
