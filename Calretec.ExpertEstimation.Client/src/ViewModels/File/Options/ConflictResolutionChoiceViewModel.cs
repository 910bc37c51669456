using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// One row of the Conflict Resolution page: one kind of conflict (an enum option of
    /// ConflictResolutionOptionsModel), its possible answers and the chosen one, read from and
    /// written to the edited options.
    /// </summary>
    public class ConflictResolutionChoiceViewModel : PropertyChangedBaseEx
    {
        private readonly ConflictResolutionOptionsModel _options;
        private readonly PropertyInfo _property;

        public ConflictResolutionChoiceViewModel(ConflictResolutionOptionsModel options, PropertyInfo property)
        {
            _options = options;
            _property = property;
        }

        /// <summary>
        /// The option's name in words ("PasteResourcesOption" -> "Paste Resources").
        /// </summary>
        public string Name => string.Concat(_property.Name.Replace("Option", string.Empty)
            .Select((c, i) => i > 0 && char.IsUpper(c) ? " " + c : c.ToString()));

        public IEnumerable<object> Values => Enum.GetValues(_property.PropertyType).Cast<object>();

        public object Value
        {
            get => _property.GetValue(_options);
            set
            {
                if (Equals(Value, value)) return;
                _property.SetValue(_options, value);
                NotifyOfPropertyChange();
            }
        }
    }
}
