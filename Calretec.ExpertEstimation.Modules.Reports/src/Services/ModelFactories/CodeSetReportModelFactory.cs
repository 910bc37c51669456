/*
 * Turns a code set report DTO and the user's report options into a printable code set report
 * model. Create builds the report header through the information factory, then turns the code tree
 * into item models level by level, recursing into child codes. Each item gets cost and sell
 * totals, rates per unit, and a total for each resource type. Only the top-level items are ordered
 * by path; child lists keep the DTO order.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetValues;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetValues;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

using Enums = Calretec.ExpertEstimation.Enums;

public class CodeSetReportModelFactory : ICodeSetReportModelFactory
{
    private readonly CodeSetReportDto _codeSetReportDto;
    private readonly IReportInformationModelFactory _informationModelFactory;

    public CodeSetReportModelFactory(CodeSetReportDto codeSetReportDto, IReportInformationModelFactory informationModelFactory)
    {
        _codeSetReportDto = codeSetReportDto;
        _informationModelFactory = informationModelFactory;
    }

    public CodeSetReportModel Create(CodeSetReportOptionsViewModel optionsViewModel)
    {
        // The header line is built from the "{0} - {1}" pattern and the code set name. The unit
        // and carbon factor column lists pass the user's selections straight through to the model.
        var model = new CodeSetReportModel
        {
            ReportInformation = _informationModelFactory.BuildModel(
                _codeSetReportDto.HasProjectWarnings,
                _codeSetReportDto.HasProjectErrors,
                _codeSetReportDto.ProjectTenderNumber,
                optionsViewModel.ReportOptionsModel,
                "{0} - {1}",
                _codeSetReportDto.Name
            ),
            Name = _codeSetReportDto.Name,
            Description = _codeSetReportDto.Description,
            Codes = CreateCodeReportModels(_codeSetReportDto.Codes)
                .OrderBy(c => c.CodeSetPath)
                .ToArray(),
            DisplayedUnitColumns = optionsViewModel.UnitsToDisplay.SelectedItemNames.ToArray(),
            DisplayedCarbonFactorColumns = optionsViewModel.FactorsToDisplay.GetSelectedItems()
        };

        return model;
    }

    /// <summary>
    /// Returns one item per DTO code, in input order, and recurses through each code's Codes list.
    /// A null list gives an empty result, so leaf codes whose Codes is null end the recursion.
    /// </summary>
    private IReadOnlyCollection<CodeSetReportItemModel> CreateCodeReportModels(IReadOnlyCollection<CodeForCodeSetReportDto> codes)
    {
        if(codes == null)
        {
            return [];
        }

        var codeListing = new List<CodeSetReportItemModel>(codes.Count);

        foreach (var code in codes)
        {
            // The cost total is the sum of every resource type total on the code. For example,
            // Labour 100 and Plant 50 give 150.
            var total = code.ResourceUsage.ResourceTypeTotals.Sum(rt => rt.Value);
            // The rate is cost per unit of quantity, with zero quantity giving zero instead of
            // throwing. For example, 150 over a quantity of 30 gives a rate of 5.
            var unitTotal = code.Quantity == decimal.Zero ? decimal.Zero : total / code.Quantity;
            // The sell rate is income per unit, guarded against zero quantity the same way.
            var sellUnitTotal = code.Quantity.IsZero() ? decimal.Zero : code.Income / code.Quantity;

            var newCode = new CodeSetReportItemModel
            {
                Name = code.Name,
                Description = code.Description,
                Unit = code.Unit,
                CodeSetPath = code.CodeSetPath,
                IsLevel = code.IsLevel,
                Quantity = code.Quantity,
                Rate = unitTotal,
                Total = total,
                SellRate = sellUnitTotal,
                SellTotal = code.Income,
                Codes = CreateCodeReportModels(code.Codes),
                LabourTotal = GetTypeTotal(code.ResourceUsage, Enums.ResourceType.Labour),
                MaterialTotal = GetTypeTotal(code.ResourceUsage, Enums.ResourceType.Material),
                PlantTotal = GetTypeTotal(code.ResourceUsage, Enums.ResourceType.Plant),
                SubcontractTotal = GetTypeTotal(code.ResourceUsage, Enums.ResourceType.Subcontract),
                OtherTotal = GetTypeTotal(code.ResourceUsage, Enums.ResourceType.Other),
                UnitTotals = code.ResourceUsage.UnitQuantities,
                CarbonFactorTotals = code.CarbonFactorTotals
            };

            codeListing.Add(newCode);
        }

        return codeListing;
    }

    /// <summary>
    /// Returns null when the type has no entry, or when IsNullOrZero holds for its value. This
    /// leaves zero and missing type totals blank rather than showing 0.
    /// </summary>
    private decimal? GetTypeTotal(Dtos.Reports.Resources.ResourceUsagesForReportsDto resourceUsage,
        global::Calretec.ExpertEstimation.Enums.ResourceType resourceType)
    {
        var result = resourceUsage.ResourceTypeTotals.TryGetValue(resourceType, out var typeTotal);

        if (result is false)
        {
            return null;
        }

        return typeTotal.IsNullOrZero() is false ? typeTotal : null;
    }
}
