using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ReportConfigurations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals
{
    /// <summary>
    /// Asks for the name of a configuration about to be saved. The name must not be blank and must
    /// not be one of the existing names; Save closes the dialog with success, Cancel without.
    /// </summary>
    public class SaveConfigurationViewModel : PopupViewModel
    {
        private readonly string[] _existingNames;
        private string _newName;

        public SaveConfigurationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, string modelName, string[] existingNames)
            : base(clientEventBroker, securityProvider)
        {
            NameOfConfiguration = modelName;
            _existingNames = existingNames ?? Array.Empty<string>();
            InformationText = string.Format(ReportConfigurationsResources.GetNameOfNewReportConfigurationInformationText, modelName);
            NewName = ReportConfigurationsResources.DefaultNewSavedReportConfigurationName;
        }

        public string NameOfConfiguration { get; }

        public string InformationText { get; }

        public string NewName
        {
            get => _newName;
            set
            {
                if (string.Equals(_newName, value, StringComparison.Ordinal)) return;
                _newName = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(ValidationError));
                NotifyOfPropertyChange(nameof(CanSave));
            }
        }

        /// <summary>
        /// Why the name can't be used, or null when it can.
        /// </summary>
        public string ValidationError
        {
            get
            {
                if (string.IsNullOrWhiteSpace(NewName))
                    return ReportConfigurationsResources.GetNameOfNewReportConfigurationValidationErrorNameIsBlank;
                if (_existingNames.Contains(NewName.Trim()))
                    return ReportConfigurationsResources.GetNameOfNewReportConfigurationValidationErrorNameAlreadyExists;
                return null;
            }
        }

        public bool CanSave => ValidationError == null;

        public void Save()
        {
            if (!CanSave) return;
            NewName = NewName.Trim();
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
