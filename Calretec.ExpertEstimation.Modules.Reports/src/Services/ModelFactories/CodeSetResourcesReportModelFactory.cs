/*
 * Builds the code set resources report, which lists every leaf code with the resources it uses,
 * limited to the resource types the user chose to show. Create stores the options in a field, and
 * the private helpers read the five show flags from it, so they only work after Create has set it.
 * The code tree is flattened: a code with child codes is replaced by its descendants, and leaves
 * are kept only if they have a resource list. The flattened leaves are then sorted by path
 * together. Within each code, resources are filtered by type and sorted by name, and the code's
 * type totals are blanked for hidden types.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetResource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class CodeSetResourcesReportModelFactory : ICodeSetResourcesReportModelFactory
{
    private readonly CodeSetResourcesReportDto _dto;
    private readonly IReportInformationModelFactory _informationModelFactory;
    /// <summary>
    /// Holds the options from the most recent Create call. FilterResourceTypeTotals and
    /// FilterSelectedResourceTypes read it, so it is null until Create runs.
    /// </summary>
    private CodeSetResourcesReportOptionsViewModel _reportOptionsVm;

    public CodeSetResourcesReportModelFactory(CodeSetResourcesReportDto dto,
        IReportInformationModelFactory informationModelFactory)
    {
        _dto = dto;
        _informationModelFactory = informationModelFactory;
    }

    public CodeSetResourcesReportModel Create(CodeSetResourcesReportOptionsViewModel optionsViewModel)
    {
        // Must be set before CreateCodeModels runs, because the filters it calls read this field.
        _reportOptionsVm = optionsViewModel;

        var model = new CodeSetResourcesReportModel
        {
            ReportInformation = _informationModelFactory.BuildModel(
                _dto.HasProjectWarnings,
                _dto.HasProjectErrors,
                _dto.ProjectTenderNumber,
                optionsViewModel.ReportOptionsModel,
                "{0} - {1}",
                _dto.Name
            ),
            Name = _dto.Name,
            Description = _dto.Description,
            Codes = CreateCodeModels(_dto.Codes)
                .OrderBy(c => c.Path)
                .ToArray()
        };

        return model;
    }

    /// <summary>
    /// Walks the tree depth first and returns only leaf models. A code that has child codes adds
    /// nothing of its own, even if it has resources. A code with no children and a null Resources
    /// list is dropped. The input list itself is not null-checked.
    /// </summary>
    private IEnumerable<CodeForCodeSetResourcesReportModel> CreateCodeModels(
        IEnumerable<CodeForCodeSetResourcesReportDto> codes)
    {
        var codeModels = new List<CodeForCodeSetResourcesReportModel>();

        foreach (var codeDto in codes)
        {
            // An empty child list counts as a leaf, so such a code falls through to the resources
            // branch.
            if (codeDto.ChildCodes != null && codeDto.ChildCodes.Any())
            {
                codeModels.AddRange(CreateCodeModels(codeDto.ChildCodes));
            }

            else if (codeDto.Resources != null)
            {
                //Only including resources of the selected resource types
                var filteredResources = FilterSelectedResourceTypes(codeDto);

                var newCodeModel = new CodeForCodeSetResourcesReportModel
                {
                    Path = codeDto.Path,
                    Description = codeDto.Description,
                    Quantity = codeDto.Quantity,
                    Unit = codeDto.Unit,
                    Rate = codeDto.Rate,
                    Resources = CreateResourceModels(filteredResources)
                        .OrderBy(r => r.Name)
                        .ToArray(),
                    TotalSummary = CreateTotalSummary(codeDto)
                };

                codeModels.Add(newCodeModel);
            }
        }

        return codeModels.ToArray();
    }

    /// <summary>
    /// Totals only the visible types. For example, with Labour 100 shown and Plant 40 hidden, Plant
    /// becomes null, LabourTotal is 100 and Total is 100.
    /// </summary>
    private CodeTotalSummary CreateTotalSummary(CodeForCodeSetResourcesReportDto codeDto)
    {
        //Get resource types based on report options
        var filteredResourceTypes = FilterResourceTypeTotals(codeDto.ResourceTypeTotals);

        // Sum skips null values and yields 0 when all of them are null. This flag turns that 0
        // into a null Total, so a code with every type hidden or missing shows a blank total
        // rather than zero.
        bool hasAnyResources = filteredResourceTypes.Any(v => v.Value.HasValue);
        decimal? total = filteredResourceTypes
            .Sum(rt => rt.Value);

        return new CodeTotalSummary
        {
            Total = hasAnyResources ? total : null,
            LabourTotal = filteredResourceTypes.TryGetValue(ResourceType.Labour, out var labourTotalValue)
                ? labourTotalValue
                : null,
            MaterialTotal = filteredResourceTypes.TryGetValue(ResourceType.Material, out var materialTotalValue)
                ? materialTotalValue
                : null,
            PlantTotal = filteredResourceTypes.TryGetValue(ResourceType.Plant, out var plantTotalValue)
                ? plantTotalValue
                : null,
            SubcontractTotal = filteredResourceTypes.TryGetValue(ResourceType.Subcontract, out var subTotalValue)
                ? subTotalValue
                : null,
            OtherTotal = filteredResourceTypes.TryGetValue(ResourceType.Other, out var otherTotalValue)
                ? otherTotalValue
                : null
        };
    }
    
    /// <summary>
    /// Keeps every key of the input but replaces the value with null for types whose show flag is
    /// off. Any key outside the five listed types also maps to null, so it adds nothing to the
    /// summary total.
    /// </summary>
    private IDictionary<ResourceType, decimal?> FilterResourceTypeTotals(IDictionary<ResourceType, decimal?> resourceTypeTotals)
    {
        return resourceTypeTotals.ToDictionary(rt => rt.Key, rt =>
        {
            decimal? selectedValue = null;

            switch (rt.Key)
            {
                case ResourceType.Labour:
                    selectedValue = _reportOptionsVm.ReportOptionsModel.ShowLabourResources ? rt.Value : null;
                    break;
                case ResourceType.Material:
                    selectedValue = _reportOptionsVm.ReportOptionsModel.ShowMaterialResources ? rt.Value : null;
                    break;
                case ResourceType.Plant:
                    selectedValue = _reportOptionsVm.ReportOptionsModel.ShowPlantResources ? rt.Value : null;
                    break;
                case ResourceType.Subcontract:
                    selectedValue = _reportOptionsVm.ReportOptionsModel.ShowSubcontractResources ? rt.Value : null;
                    break;
                case ResourceType.Other:
                    selectedValue = _reportOptionsVm.ReportOptionsModel.ShowOtherResources ? rt.Value : null;
                    break;
            }

            return selectedValue;
        });
    }

    /// <summary>
    /// Gathers the code's resources type by type in the fixed order Labour, Material, Plant,
    /// Subcontract, Other. Only types whose show flag is set are included, and resources of any
    /// other type are left out. The caller re-sorts the result by name, so this grouping does not
    /// reach the report.
    /// </summary>
    private IEnumerable<ResourceForCodeSetResourceReportDto> FilterSelectedResourceTypes(
        CodeForCodeSetResourcesReportDto codeDto)
    {
        List<ResourceForCodeSetResourceReportDto> resources = new List<ResourceForCodeSetResourceReportDto>();

        if (_reportOptionsVm.ReportOptionsModel.ShowLabourResources)
        {
            resources.AddRange(codeDto.Resources.Where(r => r.ResourceType == ResourceType.Labour));
        }

        if (_reportOptionsVm.ReportOptionsModel.ShowMaterialResources)
        {
            resources.AddRange(codeDto.Resources.Where(r => r.ResourceType == ResourceType.Material));
        }

        if (_reportOptionsVm.ReportOptionsModel.ShowPlantResources)
        {
            resources.AddRange(codeDto.Resources.Where(r => r.ResourceType == ResourceType.Plant));
        }

        if (_reportOptionsVm.ReportOptionsModel.ShowSubcontractResources)
        {
            resources.AddRange(codeDto.Resources.Where(r => r.ResourceType == ResourceType.Subcontract));
        }

        if (_reportOptionsVm.ReportOptionsModel.ShowOtherResources)
        {
            resources.AddRange(codeDto.Resources.Where(r => r.ResourceType == ResourceType.Other));
        }

        return resources;
    }

    /// <summary>
    /// Maps each resource to a row, copying its own per-type totals as they are, without applying
    /// the show flags. A type missing from the resource's dictionary becomes null. ToArray builds
    /// the rows at once instead of deferring the projection.
    /// </summary>
    private IEnumerable<ResourceForCodeSetResourcesReportModel> CreateResourceModels(
        IEnumerable<ResourceForCodeSetResourceReportDto> resourceTypeTotals)
    {
        return resourceTypeTotals.Select(resourceDto => new ResourceForCodeSetResourcesReportModel
        {
            Name = resourceDto.ResourceName,
            Description = resourceDto.Description,
            Quantity = resourceDto.Quantity,
            Unit = resourceDto.Unit,
            Rate = resourceDto.Rate,
            Total = resourceDto.Total,
            LabourTotal = resourceDto.ResourceTypeTotals.ContainsKey(ResourceType.Labour)
                ? resourceDto.ResourceTypeTotals[ResourceType.Labour]
                : null,
            MaterialTotal = resourceDto.ResourceTypeTotals.ContainsKey(ResourceType.Material)
                ? resourceDto.ResourceTypeTotals[ResourceType.Material]
                : null,
            PlantTotal = resourceDto.ResourceTypeTotals.ContainsKey(ResourceType.Plant)
                ? resourceDto.ResourceTypeTotals[ResourceType.Plant]
                : null,
            SubcontractTotal = resourceDto.ResourceTypeTotals.ContainsKey(ResourceType.Subcontract)
                ? resourceDto.ResourceTypeTotals[ResourceType.Subcontract]
                : null,
            OtherTotal = resourceDto.ResourceTypeTotals.ContainsKey(ResourceType.Other)
                ? resourceDto.ResourceTypeTotals[ResourceType.Other]
                : null
        }).ToArray();
    }
}
