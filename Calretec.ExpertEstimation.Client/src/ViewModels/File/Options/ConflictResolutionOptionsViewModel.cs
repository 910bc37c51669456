using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The Conflict Resolution page of the options: the answer given to each kind of conflict when
    /// data is pasted or imported (append or replace, keep or take currencies, defines, matrix
    /// items, resources ...), and whether the conflict dialog is skipped in favour of them. The page
    /// edits a copy of ConflictResolutionOptions, written back on save.
    /// </summary>
    public class ConflictResolutionOptionsViewModel : ViewModel, IAmAUserOptionsViewModel
    {
        private ConflictResolutionOptionsModel _options = new ConflictResolutionOptionsModel();

        public ConflictResolutionOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            IsReady = true;
        }

        public string HeaderText => "Conflict Resolution";

        public string Description => null;

        /// <summary>
        /// The edited answers (the view binds each option of it).
        /// </summary>
        public ConflictResolutionOptionsModel Options
        {
            get => _options;
            private set
            {
                _options = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(Choices));
            }
        }

        /// <summary>
        /// One row per kind of conflict of the edited answers.
        /// </summary>
        public IEnumerable<ConflictResolutionChoiceViewModel> Choices => typeof(ConflictResolutionOptionsModel).GetProperties()
            .Where(p => p.PropertyType.IsEnum && p.CanWrite)
            .Select(p => new ConflictResolutionChoiceViewModel(_options, p))
            .ToArray();

        public void LoadOptions(OptionsModel options)
        {
            Options = Copy(options.ConflictResolutionOptions ?? new ConflictResolutionOptionsModel());
        }

        public void SaveOptions(OptionsModel options)
        {
            options.ConflictResolutionOptions = Copy(Options);
        }

        public void ResetOptions()
        {
            LoadOptions(new OptionsModel());
        }

        bool IAmAOptionsViewModel.IsValid()
        {
            return IsValid();
        }

        private static ConflictResolutionOptionsModel Copy(ConflictResolutionOptionsModel source)
        {
            var copy = new ConflictResolutionOptionsModel();
            foreach (var property in typeof(ConflictResolutionOptionsModel).GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                property.SetValue(copy, property.GetValue(source));
            }

            return copy;
        }
    }
}
