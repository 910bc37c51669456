/*
 * Lists the saved configurations of one storage model type from a repository, sorted by name, as
 * line view models, and writes deletes and renames straight back to that repository. The
 * constructor loads the list once. Remove deletes each selected configuration, clears the
 * selection and reloads, so the list is rebuilt from the repository rather than edited in place.
 * Each reload builds a new collection, so the ItemChanged handler moves from the old collection to
 * the new one.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ReportConfigurations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals
{
    /// <summary>
    /// The manage dialog for the saved layouts of one kind: lists them, renames one when its name
    /// is edited and removes the selected ones.
    /// </summary>
    public class ManageConfigurationsViewModel<TConfigurationStorageModel> : ManageConfigurationsViewModel
        where TConfigurationStorageModel : ConfigurationStorageModelBase
    {
        private readonly ISavedConfigurationRepository<TConfigurationStorageModel> _repository;

        public ManageConfigurationsViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            ISavedConfigurationRepository<TConfigurationStorageModel> repository,
            string modelName,
            string viewIdReference)
            : base(clientEventBroker, securityProvider, modelName, viewIdReference)
        {
            // The repository must be set before Load runs, since Load reads from it.
            _repository = repository;
            Load();
        }

        public void Remove()
        {
            foreach (var configuration in SelectedExistingConfigurations.ToArray())
            {
                _repository.Delete(configuration.Id);
            }

            SelectedExistingConfigurations.Clear();
            Load();
        }

        protected override void UpdateName(ConfigurationLineViewModel newConfig)
        {
            // A null line or a blank name is skipped, so a stored name is never blanked. Other
            // names are stored trimmed, e.g. "  Q3 " becomes "Q3".
            if (newConfig == null || string.IsNullOrWhiteSpace(newConfig.ConfigurationName)) return;
            _repository.UpdateName(newConfig.Id, newConfig.ConfigurationName.Trim());
        }

        private void Load()
        {
            if (ExistingConfigurations != null)
            {
                // Unhooks the collection about to be replaced, so it no longer calls
                // RaiseSelectionChanged.
                ExistingConfigurations.ItemChanged -= RaiseSelectionChanged;
            }

            var lines = _repository.GetAll()
                .OrderBy(c => c.Name)
                .Select(c => new ConfigurationLineViewModel(c.Id, c.Name, c.IsActive));
            ExistingConfigurations = new BindableCollectionEx<ConfigurationLineViewModel>(lines, manageHandleDependencies: false);
            ExistingConfigurations.ItemChanged += RaiseSelectionChanged;
        }
    }
}
