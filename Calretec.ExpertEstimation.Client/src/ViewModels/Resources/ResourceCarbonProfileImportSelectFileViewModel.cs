/*
 * Configures the shared import-file dialog to read carbon profile assignment rows from a worksheet
 * named "Assignments". Its starting folder is the same workflow option the export dialog uses, so
 * imports and exports start in the same place.
 */
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources;

[UseView(typeof(ImportSelectFileViewModel))]
public class ResourceCarbonProfileImportSelectFileViewModel
    : ImportSelectFileViewModel<ResourceCarbonProfileAssignmentRow>
{
    protected override string DialogTitle => Properties.Resources.SelectImportDestinationMessage;

    public override string DisplayName => "Import Carbon Profile Assignments";

    /// <summary>
    /// Rows are read only from the sheet with this exact name.
    /// </summary>
    public override string SheetName => "Assignments";

    /// <summary>
    /// The setter stores the chosen folder back into the workflow options, which the export dialog
    /// then also reads.
    /// </summary>
    protected override string PreviousFolder { get => Options.WorkflowOptions.ResourceCarbonProfileAssignmentsFolder; set => Options.WorkflowOptions.ResourceCarbonProfileAssignmentsFolder = value; }

    public delegate ResourceCarbonProfileImportSelectFileViewModel Factory();

    public ResourceCarbonProfileImportSelectFileViewModel(
        IUserSettingsProvider userSettingsProvider,
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider) : base(
        securityProvider,
        clientEventBroker,
        userSettingsProvider)
    {
    }
}
