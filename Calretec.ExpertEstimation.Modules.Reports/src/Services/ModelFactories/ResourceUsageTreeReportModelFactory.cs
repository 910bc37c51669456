using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Reports.ResourceUsageReport;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ResourceUsage;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceUsage;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

/// <summary>
/// Flattens the usage tree of the DTO into report rows in tree order (each node before its
/// children). With the usage path shown every node on the way to a usage location is a row;
/// otherwise only the locations are rows, each named by its full path.
/// </summary>
public class ResourceUsageTreeReportModelFactory : IResourceUsageTreeReportModelFactory
{
    private readonly IReportInformationModelFactory _informationModelFactory;

    public ResourceUsageTreeReportModelFactory(IReportInformationModelFactory informationModelFactory)
    {
        _informationModelFactory = informationModelFactory;
    }

    public ResourceUsageTreeReportModel Create(ResourceUsageTreeReportDto treeReportDto, ResourceUsageTreeReportOptionsViewModel optionsViewModel)
    {
        var options = optionsViewModel.ReportOptionsModel;
        var rows = new List<ResourceUsageTreeReportUsageModel>();

        // The top level nodes are the selected resources themselves.
        var resourceNodes = treeReportDto.ResourceUsages ?? new List<ResourceUsageReportNodeDto>();
        for (var i = 0; i < resourceNodes.Count; i++)
        {
            AddRows(resourceNodes[i], null, i == 0, options.ShowUsagePath, options.ShowResourceAssignments, rows);
        }

        return new ResourceUsageTreeReportModel
        {
            ReportInformation = _informationModelFactory.BuildModel(
                treeReportDto.HasProjectWarnings,
                treeReportDto.HasProjectErrors,
                treeReportDto.ProjectTenderNumber,
                options,
                "{0}"),
            ReportedResources = rows.ToArray()
        };
    }

    /// <summary>
    /// A location is a node with its own quantity, or, when assignments are shown, a node the
    /// resource is assigned to. With the path shown, a resource row is always kept, and any other
    /// node only when it or one of its descendants is a location.
    /// </summary>
    private static void AddRows(
        ResourceUsageReportNodeDto nodeDto,
        ResourceUsageTreeReportUsageModel parentModel,
        bool isFirstChild,
        bool showUsagePath,
        bool showResourceAssignments,
        List<ResourceUsageTreeReportUsageModel> rows)
    {
        var isLocation = nodeDto.HasUsage || (showResourceAssignments && nodeDto.HasAssignment);

        var model = new ResourceUsageTreeReportUsageModel(parentModel)
        {
            Id = Guid.NewGuid(),
            ParentId = parentModel?.Id ?? Guid.Empty,
            NodeName = nodeDto.Name,
            Description = nodeDto.Description,
            LineNumber = nodeDto.LineNumber,
            ParentLineNumber = nodeDto.ParentLineNumber,
            NodeQuantity = nodeDto.NodeQuantity,
            NodeTotal = nodeDto.NodeTotal,
            CumulativeQuantity = nodeDto.CumulativeTotalQuantity,
            CumulativeTotal = nodeDto.CumulativeTotalValue,
            IsFirstChild = isFirstChild,
            HasUsage = nodeDto.HasUsage,
            HasAssignment = nodeDto.HasAssignment,
            DisplayedInFlatList = !showUsagePath
        };

        var rowCountBefore = rows.Count;
        if (showUsagePath || isLocation)
        {
            rows.Add(model);
        }

        var children = nodeDto.ChildNodes ?? new List<ResourceUsageReportNodeDto>();
        for (var i = 0; i < children.Count; i++)
        {
            AddRows(children[i], model, i == 0, showUsagePath, showResourceAssignments, rows);
        }

        // A path row leading to no location is taken out again, with nothing below it added.
        if (showUsagePath && parentModel != null && !isLocation && rows.Count == rowCountBefore + 1)
        {
            rows.RemoveAt(rowCountBefore);
        }
    }
}
