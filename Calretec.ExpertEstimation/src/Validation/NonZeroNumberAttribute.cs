/*
 * Rejects zero on top of the base number checks, and accepts null only when the attribute is
 * nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Validation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class NonZeroNumberAttribute : NumberAttribute
    {
        public NonZeroNumberAttribute(bool isNullable)
            : base(isNullable)
        {
        }

        public override string FormatErrorMessage(string name)
        {
            return "Value must not be zero";
        }

        public override bool IsValid(object value)
        {
            if (!base.IsValid(value))
            {
                return false;
            }

            // Only a nullable null reaches this branch and is accepted, since the base call
            // already failed null otherwise. Every other value is converted to decimal for the
            // zero test.
            if (IsNullable && value == null)
            {
                return true;
            }

            return !Convert.ToDecimal(value).IsZero();
        }
    }
}
