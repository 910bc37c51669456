/*
 * Requires a number above zero in addition to the base digit limit, and accepts null only for a
 * nullable attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.Validation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class PositiveNumberAttribute : NumberAttribute
    {
        public PositiveNumberAttribute(bool isNullable)
            : base(isNullable)
        {
        }

        public override string FormatErrorMessage(string name)
        {
            return "Value must be greater than zero";
        }

        public override bool IsValid(object value)
        {
            if (!base.IsValid(value))
            {
                return false;
            }

            if (IsNullable && value == null)
            {
                return true;
            }
            // The comparison is strict, so zero fails and 0.01 passes. A numeric string such as
            // "5" is converted here after the base check has already parsed it.
            return Convert.ToDecimal(value) > decimal.Zero;
        }
    }
}
