/*
 * Builds the resource usage tree report. LoadData publishes a client request carrying the options'
 * selected resource ids and assignment flag, then turns the returned usage tree into report node
 * DTOs together with the project messages and project name. It then feeds the new DTO back into
 * the options. CreateReport later combines that DTO with the current options through the model
 * factory. Cost update messages only mark the report for refresh, so the tree is rebuilt on the
 * next load.
 */
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;

using DevExpress.XtraReports;

using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Dtos.Reports.ResourceUsageReport;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ResourceUsage;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.ResourceUsage;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceUsage;

/// <summary>
/// Handles EstimatedCostsUpdatedMessage, a different message type from the
/// EstimatedCostsUpdatedClientMessage that the options view model handles.
/// </summary>
[Report(ReportGroup.All, ReportArea.Resources, "Resource Usage Tree", "Prints the total usage and value of the selected resources in the project.", 3, "R2")]
[ViewId("F2EB15A2-6E8C-482F-ACF8-1E35498B862A")]
[ReportDisplayOptionsModel(typeof(ResourceUsageTreeDisplayOptionsModel))]
public class ResourceUsageTreeReportViewModel
    : ReportViewModel<ResourceUsageTreeReportOptionsViewModel, ResourceUsageTreeReportDto>
        , IHandle<EstimatedCostsUpdatedMessage>
{
    /// <summary>
    /// One factory instance serves every build; the DTO is passed to Create each time instead of
    /// being bound when the factory is made.
    /// </summary>
    private readonly IResourceUsageTreeReportModelFactory _resourceUsageTreeReportModelFactory;
    private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
    private readonly IProjectQueryService _projectQueryService;

    public FormattingViewModel FormattingViewModel { get; }

    public ResourceUsageTreeReportViewModel(
        IClientEventBroker clientEventBroker,
        ResourceUsageTreeReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        IResourceUsageTreeReportModelFactory resourceUsageTreeReportModelFactory,
        ICurrentProjectInformationProvider currentProjectInformationProvider,
        IProjectQueryService projectQueryService,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto? reportConfigurationToUse = null)
        : base(clientEventBroker,
            Resources.NameResourceUsageTreeReport,
            reportOptions,
            securityProvider,
            reportQueryService,
            userSettingsProvider,
            reportConfigurationCommandService,
            modalDialogProvider,
            reportConfigurationsProvider,
            reportConfigurationToUse)
    {
        FormattingViewModel = formattingViewModelFactory();
        _resourceUsageTreeReportModelFactory = resourceUsageTreeReportModelFactory;
        _currentProjectInformationProvider = currentProjectInformationProvider;

        _projectQueryService = projectQueryService;
    }

    protected override ResourceUsageTreeReportDto LoadData()
    {
        // The tree is built from the current selection and the assignment flag, so both must be
        // final before loading.
        var options = new ResourceUsageTreeClientRequest(ReportOptions.GetSelectedItemIds(), ReportOptions.ShowResourceAssignments);

        // The handler fills UsageTree on this request object during publish; it is read right
        // after.
        ClientEventBroker.PublishClientRequest(options);
        string workBreakdownTitle = _currentProjectInformationProvider.ProjectName;
        // Project messages are fetched fresh on every load with an empty request and become part
        // of the DTO, so they reflect the project at load time.
        var projectMessagesResponse = _projectQueryService.GetProjectMessages(new GetProjectMessagesRequest());
        // The project name is used as the work breakdown title in the report.
        var treeReportDto = new ResourceUsageTreeReportDto(projectMessagesResponse.ProjectMessages, workBreakdownTitle)
        {
            ResourceUsages = options.UsageTree.ChildNodes
                .Select(CreateResourceUsageNodeDtos).ToList()
        };

        // Options are refreshed from the newly built DTO, which can rebuild the resource filter
        // from current resources.
        ReportOptions.SetData(treeReportDto);

        return treeReportDto;
    }

    protected override IReport CreateReport(ResourceUsageTreeReportDto treeReportDto)
    {
        // Options are read at build time, not load time, so display changes made after loading
        // still reach the report model.
        return new ResourceUsageTreeReport(_resourceUsageTreeReportModelFactory.Create(treeReportDto, ReportOptions));
    }

    /// <summary>
    /// Recursive copy of the usage tree into report DTOs, one DTO per node, keeping child order.
    /// </summary>
    private ResourceUsageReportNodeDto CreateResourceUsageNodeDtos(TreeNodeModel<IAmAResourceUsageTreeNode> treeNode)
    {
        // Both totals below multiply by this node's own TargetResourceRate. For example,
        // NodeQuantity 4 and rate 2.5 give NodeTotal 10, and CumulativeTotalQuantity 12 gives
        // CumulativeTotalValue 30.
        IAmAResourceUsageTreeNode usageTreeNode = treeNode.Model;

        // A null or empty ChildNodes becomes an empty list, so report code never sees null
        // children; leaves end the recursion.
        var resourceUsageReportDto = new ResourceUsageReportNodeDto
        {
            HasUsage = usageTreeNode.HasUsage,
            HasAssignment = usageTreeNode.HasAssignment,
            Name = usageTreeNode.Name,
            Description = usageTreeNode.Description,
            LineNumber = usageTreeNode.LineNumber,
            ParentLineNumber = usageTreeNode.ParentLineNumber,
            NodeQuantity = usageTreeNode.NodeQuantity,
            NodeTotal = usageTreeNode.NodeQuantity * usageTreeNode.TargetResourceRate,
            CumulativeTotalQuantity = usageTreeNode.CumulativeTotalQuantity,
            CumulativeTotalValue = usageTreeNode.CumulativeTotalQuantity * usageTreeNode.TargetResourceRate,
            ChildNodes = treeNode.ChildNodes.IsNullOrEmpty()
                ? new List<ResourceUsageReportNodeDto>()
                : treeNode.ChildNodes.Select(CreateResourceUsageNodeDtos).ToList()
        };

        return resourceUsageReportDto;
    }

    /// <summary>
    /// A cost update only flags a refresh; the tree is rebuilt on the next load.
    /// </summary>
    public void Handle(EstimatedCostsUpdatedMessage message)
    {
        // Unlike the Resources report's handler, this one carries no HandleInBackground attribute.
        NotifyOfRefreshRequired();
    }
}
