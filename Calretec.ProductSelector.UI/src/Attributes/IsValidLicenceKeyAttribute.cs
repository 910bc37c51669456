/*
 * Validates licence keys by accepting null, or exactly 18 letters and digits once hyphens are
 * removed.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Calretec.ProductSelector.UI.Attributes
{
    public sealed class IsValidLicenceKeyAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            // "ABCDEF-GHIJKL-123456" strips to 18 characters and passes, while 17 or 19 characters
            // fail; anchoring with ^ and $ stops longer strings from matching.
            return value == null || Regex.IsMatch(value.ToString().Replace("-", ""), @"^[0-9A-Za-z]{18}$");
        }

        public override string FormatErrorMessage(string name)
        {
            return "The licence key entered is invalid.";
        }
    }
}
