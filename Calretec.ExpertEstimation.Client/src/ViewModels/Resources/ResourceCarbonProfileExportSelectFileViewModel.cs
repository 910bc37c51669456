/*
 * Configures the shared export-file dialog for carbon profile assignments. It supplies the dialog
 * title, the starting folder and the open-after-export flag from the user's workflow options. It
 * also sets a file name suffix built from the current project's name.
 */
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources;

[UseView(typeof(ExportSelectFileViewModel))]
public class ResourceCarbonProfileExportSelectFileViewModel : ExportSelectFileViewModel
{
    public override string DisplayName => "Export Carbon Profile Assignments";

    protected override string DialogTitle => Properties.Resources.SelectExportDestinationMessage;

    /// <summary>
    /// Whether the file opens after export follows the user's stored workflow option, not a
    /// per-dialog choice.
    /// </summary>
    protected override bool OpenAfterExport => Options.WorkflowOptions.ResourceCarbonProfileAssignmentsOpenFileAfterExport;

    /// <summary>
    /// This is read-only here, whereas the import dialog also writes this same option.
    /// </summary>
    protected override string PreviousFolder => Options.WorkflowOptions.ResourceCarbonProfileAssignmentsFolder;

    public delegate ResourceCarbonProfileExportSelectFileViewModel Factory();

    public ResourceCarbonProfileExportSelectFileViewModel(
        IUserSettingsProvider userSettingsProvider,
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        ICurrentProjectInformationProvider currentProjectInformationProvider) : base(
        securityProvider,
        clientEventBroker,
        userSettingsProvider)
    {
        // For a project named Tower, the suffix is " - Tower - Carbon Profile Assignments".
        FilenameSuffix = " - " + currentProjectInformationProvider.ProjectName + " - Carbon Profile Assignments";
    }
}
