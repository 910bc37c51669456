namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ReportConfigurations
{
    /// <summary>
    /// One saved layout configuration in the manage dialog; its name can be edited in place.
    /// </summary>
    public class ConfigurationLineViewModel : PropertyChangedBaseEx
    {
        private string _configurationName;

        public ConfigurationLineViewModel(Guid id, string configurationName, bool isActive)
        {
            Id = id;
            _configurationName = configurationName;
            IsActive = isActive;
        }

        public Guid Id { get; }

        public bool IsActive { get; }

        public string ConfigurationName
        {
            get => _configurationName;
            set
            {
                if (_configurationName == value) return;
                _configurationName = value;
                NotifyOfPropertyChange();
            }
        }
    }
}
