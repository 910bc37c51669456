using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// A bindable model that checks itself against the data annotations on its properties
    /// ([Required], [CustomValidation], ...) and reports the failures to WPF through
    /// IDataErrorInfo.
    /// </summary>
    public abstract class ValidatedModelBase : PropertyChangedBaseEx, IDataErrorInfo
    {
        /// <summary>
        /// The failure messages of one property, joined by new lines; empty when it is valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var property = GetType().GetProperty(columnName);
                if (property == null || property.GetIndexParameters().Length > 0)
                {
                    return string.Empty;
                }

                var results = new List<ValidationResult>();
                var context = new ValidationContext(this) { MemberName = columnName };
                Validator.TryValidateProperty(property.GetValue(this), context, results);
                return string.Join(Environment.NewLine, results.Select(r => r.ErrorMessage));
            }
        }

        /// <summary>
        /// The failure messages of the whole model, joined by new lines.
        /// </summary>
        public string Error => string.Join(Environment.NewLine, GetValidationResults().Select(r => r.ErrorMessage));

        public virtual bool IsValid => !GetValidationResults().Any();

        /// <summary>
        /// Every property and class-level failure (IValidatableObject included).
        /// </summary>
        public IList<ValidationResult> GetValidationResults()
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(this, new ValidationContext(this), results, validateAllProperties: true);
            return results;
        }
    }
}
