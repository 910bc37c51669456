/*
 * Keeps a shared, thread-safe dictionary of named display variables for the application text:
 * application name, edition, server name and URI, assembly version, and the current project's
 * name, client, tender number and reference code. The constructor fills every entry once and
 * publishes a single ApplicationDisplayTextVariablesLoadedClientMessage. After that, broker
 * messages refresh part of the set. Project-related messages reload only the project variables,
 * and a licence update reloads only the application variables. Each refresh publishes the loaded
 * message again so that listeners can resolve their text anew.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ProjectPropertiesUpdatedMessage = Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectPropertiesUpdatedClientMessage;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public class ApplicationDisplayVariablesProvider : IApplicationDisplayVariablesProvider,
    IHandle<ProjectPropertiesUpdatedMessage>,
    IHandle<EmptyWorkspaceLoadedClientMessage>,
    IHandle<ProjectWorkspaceLoadedClientMessage>,
    IHandle<ProjectUpdatedClientMessage>,
    IHandle<LicenceInformationModelUpdatedClientMessage>
{
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
    private readonly IConnectedServerDetails _connectedServerDetails;
    private readonly IClientEventBroker _clientEventBroker;
    private readonly ConcurrentDictionary<string, string> _knownVariables = new();

    public ApplicationDisplayVariablesProvider(
        ICurrentProjectInformationProvider currentProjectInformationProvider, 
        IConnectedServerDetails connectedServerDetails, 
        IClientEventBroker clientEventBroker)
    {
        _currentProjectInformationProvider = currentProjectInformationProvider;
        _connectedServerDetails = connectedServerDetails;
        _clientEventBroker = clientEventBroker;
        // Loading runs inside the constructor, so the dictionary is complete before any caller can
        // read it.
        LoadKnownVariables();
    }

    private void LoadKnownVariables()
    {
        // Both loaders are told not to publish, so that construction sends one message instead of
        // three.
        LoadApplicationVariables(false);
        LoadProjectVariables(false);
        _clientEventBroker.PublishClientMessage(new ApplicationDisplayTextVariablesLoadedClientMessage());
    }

    private void LoadApplicationVariables(bool publishClientMessage = true)
    {
        var application = Resources.ExpertEstimation;
        var edition = _currentProjectInformationProvider.CurrentEdition.ToDescription();
        // A null host is stored as an empty string, so no variable ever holds null.
        var serverName = _connectedServerDetails.HostName ?? string.Empty;
        var serverUri = _connectedServerDetails.HostWithTransport ?? string.Empty;
        // The version belongs to the assembly that holds this class, not to the entry executable.
        var applicationVersion = GetType().Assembly.GetName().Version.ToString();

        _knownVariables.AddOrUpdate("Application", application);
        _knownVariables.AddOrUpdate("Edition", edition);
        _knownVariables.AddOrUpdate("ServerName", serverName);
        _knownVariables.AddOrUpdate("ServerURI", serverUri);
        _knownVariables.AddOrUpdate("ApplicationVersion", applicationVersion);
        
        if (publishClientMessage)
        {
            _clientEventBroker.PublishClientMessage(new ApplicationDisplayTextVariablesLoadedClientMessage());
        }
    }

    private void LoadProjectVariables(bool publishClientMessage = true)
    {
        var projectName = _currentProjectInformationProvider.ProjectName ?? string.Empty;
        var client = _currentProjectInformationProvider.Client ?? string.Empty;
        var tenderNumber = _currentProjectInformationProvider.TenderNumber ?? string.Empty;
        var projectReferenceCode = _currentProjectInformationProvider.ProjectReferenceCode ?? string.Empty;

        // An empty name is replaced by the fixed text "No Project Opened", so a format such as
        // "{Application} ({ProjectName})" never shows empty brackets. The other project variables
        // stay empty.
        _knownVariables.AddOrUpdate("ProjectName", projectName.IsNullOrEmpty() ? "No Project Opened" : projectName);
        _knownVariables.AddOrUpdate("Client", client);
        _knownVariables.AddOrUpdate("TenderNumber", tenderNumber);
        _knownVariables.AddOrUpdate("ProjectReferenceCode", projectReferenceCode);
        
        if (publishClientMessage)
        {
            _clientEventBroker.PublishClientMessage(new ApplicationDisplayTextVariablesLoadedClientMessage());
        }
    }

    /// <summary>
    /// This returns the live dictionary itself, so callers see later refreshes, and any change a
    /// caller makes reaches every other reader.
    /// </summary>
    public IDictionary<string, string> ResolveAvailableDisplayVariables()
    {
        return _knownVariables;
    }

    public void Handle(ProjectPropertiesUpdatedMessage message)
    {
        LoadProjectVariables();
    }

    public void Handle(EmptyWorkspaceLoadedClientMessage message)
    {
        LoadProjectVariables();
    }

    public void Handle(ProjectWorkspaceLoadedClientMessage message)
    {
        LoadProjectVariables();
    }

    public void Handle(ProjectUpdatedClientMessage message)
    {
        LoadProjectVariables();
    }

    /// <summary>
    /// A licence change can change the edition and server details, so only the application
    /// variables are reloaded here. The project variables are left as they are.
    /// </summary>
    public void Handle(LicenceInformationModelUpdatedClientMessage message)
    {
        LoadApplicationVariables();
    }
}
