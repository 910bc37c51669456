/*
 * Loads one saved layout configuration, identified by the Id and name it was built with, when its
 * ribbon button is executed. Both availability and execution re-read the configuration from the
 * repository rather than holding a copy. If the configuration is missing, the action publishes a
 * ConfigurationChangedClientMessage and shows an error alert. Otherwise it marks the configuration
 * active and publishes a LoadConfigurationClientMessage carrying it in this action's lock scope.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions.Layout;

[IsDynamicRibbonAction]
public abstract class LoadLayoutActionBase<TConfigurationStorageModel> :
    DirectActionBase,
    IButtonWithDescriptionAction
    where TConfigurationStorageModel : ConfigurationStorageModelBase
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly Guid _configurationId;
    private readonly string _configurationName;
    private readonly ISavedConfigurationRepository<TConfigurationStorageModel> _savedConfigurationRepository;

    protected LoadLayoutActionBase(
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        IClientEventBroker clientEventBroker,
        ISavedConfigurationRepository<TConfigurationStorageModel> savedConfigurationRepository,
        Guid configurationId,
        string configurationName)
        : base(securityProvider, productEditionProvider)
    {
        _clientEventBroker = clientEventBroker;
        _savedConfigurationRepository = savedConfigurationRepository;
        _configurationId = configurationId;
        _configurationName = configurationName;
    }

    /// <summary>
    /// Queries the repository on every evaluation, so the button stops being available once its
    /// configuration is gone.
    /// </summary>
    public override bool EvaluateIsAvailable()
    {
        TConfigurationStorageModel configurationStorageModel = _savedConfigurationRepository.Get(_configurationId);
        return configurationStorageModel is not null;
    }

    public override void OnExecute()
    {
        // Fetched again rather than relying on EvaluateIsAvailable, because the configuration may
        // be removed between evaluation and execution.
        TConfigurationStorageModel storageModel = _savedConfigurationRepository.Get(_configurationId);
        if (storageModel is null)
        {
            // LayoutActionBase handles this message by reloading its dropdown, which drops the
            // button for the missing configuration.
            _clientEventBroker.PublishClientMessage(new ConfigurationChangedClientMessage());
            Alert.OfError("Load Layout Failed", $"Saved {_configurationName} layout no longer exists.");
            return;
        }

        // The repository records this configuration as active before the load message is sent.
        _savedConfigurationRepository.SetActive(_configurationId);

        _clientEventBroker.PublishClientMessage(
            new LoadConfigurationClientMessage<TConfigurationStorageModel>(LockScope, storageModel));
    }
}
