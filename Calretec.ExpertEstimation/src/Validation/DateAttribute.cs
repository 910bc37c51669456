/*
 * Accepts only dates with no time of day. Null passes, a non-DateTime fails, and a DateTime passes
 * only when its TimeOfDay is zero, so 00:00:00 passes while 09:30 fails.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace Calretec.ExpertEstimation.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DateAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }

            if (!(value is DateTime date))
            {
                return false;
            }

            return date.TimeOfDay == TimeSpan.Zero;
        }

        public override string FormatErrorMessage(string name)
        {
            return "Date cannot have a time component";
        }
    }
}
