/*
 * Base class for view models that each show one section of the server policies. Subclasses supply
 * the header text, the description, the section, the view and edit privilege types, and how their
 * data is loaded and saved. LoadModelData loads the section data first and then asks the security
 * provider for both privileges. The results are cached and change notifications are raised for
 * them. UpdateSaveRequestDto passes the request to the subclass to fill in, and the options
 * validity check forwards to the inherited IsValid.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.ServerPolicies;

using System;
using ClientInfrastructure.EventsBroker;
using ClientInfrastructure.Models.ServerPolicies;
using ClientInfrastructure.ViewModels;
using Dtos.ServerPolicies;
using Interfaces;
using Security;

public abstract class ServerPoliciesSectionBaseViewModel
    : ViewModel, IAmAServerPoliciesViewModel, IAmAOptionsViewModel
{
    /// <summary>
    /// Cached privilege results. They stay false until LoadModelData has run once.
    /// </summary>
    private bool _hasViewPrivilege;
    private bool _hasEditPrivilege;

    protected ServerPoliciesSectionBaseViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
        : base(clientEventBroker, securityProvider)
    {
    }

    /// <summary>
    /// HeaderText, Description and Section call the abstract getters on every read and raise no
    /// change notification of their own.
    /// </summary>
    public string HeaderText => GetHeaderText();

    public string Description => GetDescription();

    public ServerPoliciesSection Section => GetSection();

    public bool HasViewPrivilege => _hasViewPrivilege;

    public bool HasEditPrivilege => _hasEditPrivilege;

    /// <summary>
    /// Each call loads the section data first and then queries the security provider again, so both
    /// privileges are refreshed on every reload.
    /// </summary>
    public void LoadModelData(ServerPoliciesConfigurationDataModel policiesConfiguration)
    {
        LoadSectionData(policiesConfiguration);

        DetermineViewPrivilege();
        DetermineEditPrivilege();
    }

    /// <summary>
    /// The privilege is named by the Type from the subclass. The notification is raised even when
    /// the result has not changed.
    /// </summary>
    private void DetermineViewPrivilege()
    {
        var viewPrivilegeType = GetViewPrivilegeType();

        var hasViewPrivilege = SecurityProvider.HasAccessForServerPrivilege(viewPrivilegeType);

        _hasViewPrivilege = hasViewPrivilege;

        NotifyOfPropertyChange(() => HasViewPrivilege);
    }

    private void DetermineEditPrivilege()
    {
        var editPrivilegeType = GetEditPrivilegeType();

        var hasEditPrivilege = SecurityProvider.HasAccessForServerPrivilege(editPrivilegeType);

        _hasEditPrivilege = hasEditPrivilege;

        NotifyOfPropertyChange(() => HasEditPrivilege);
    }

    /// <summary>
    /// The subclass writes its own section's values into the given request.
    /// </summary>
    public void UpdateSaveRequestDto(ServerPoliciesSaveRequest save)
    {
        SaveSectionData(save);
    }

    /// <summary>
    /// Explicit interface implementation, so IAmAOptionsViewModel callers reach the IsValid visible
    /// from the base class.
    /// </summary>
    bool IAmAOptionsViewModel.IsValid()
    {
        return IsValid();
    }

    protected abstract string GetHeaderText();

    protected abstract string GetDescription();

    protected abstract ServerPoliciesSection GetSection();

    protected abstract void LoadSectionData(ServerPoliciesConfigurationDataModel policiesConfiguration);

    protected abstract void SaveSectionData(ServerPoliciesSaveRequest save);

    /// <summary>
    /// Privileges are identified by a Type, which HasAccessForServerPrivilege accepts.
    /// </summary>
    protected abstract Type GetViewPrivilegeType();

    protected abstract Type GetEditPrivilegeType();
}
