/*
 * Keeps the options for the item resource unit analysis report: the list of units a user can pick
 * and a text summary of the chosen options. SetData builds AvailableUnits from the unit keys of a
 * loaded report DTO, and Summary reads that list, so the selected unit only appears in the summary
 * once SetData has run with data that contains it. Summary yields its own lines first and then
 * those of the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemResourceUnitAnalysis;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ItemResourceUnitAnalysis;

public class ItemResourceUnitAnalysisReportOptionsViewModel :
    ReportOptionsViewModel<ItemResourceUnitAnalysisReportDisplayOptionsModel, ItemResourceUnitAnalysisReportDto>
{
    private List<string?> _availableUnits;

    public ItemResourceUnitAnalysisReportOptionsViewModel(
        IClientEventBroker clientEventBroker,
        IUserPreferenceStore userPreferenceStore,
        ISecurityProvider securityProvider) : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
    }

    public List<string?> AvailableUnits
    {
        get => _availableUnits;
        set
        {
            // This is a reference comparison, so assigning the same list instance sends no change
            // notification, but a new list with equal contents does.
            if (_availableUnits == value) return;
            _availableUnits = value;
            NotifyOfPropertyChange();
        }
    }

    public override IEnumerable<string> Summary
    {
        get
        {
            if (ReportOptionsModel.ShowDirectItems)
            {
                yield return "Display Direct Cost Items";
            }

            if (ReportOptionsModel.ShowOverheadItems)
            {
                yield return "Display Overhead Cost Items";
            }

            // A stored unit adds no line when it is blank, when SetData has not yet filled the
            // list, or when the loaded data lacks that unit.
            if (ReportOptionsModel.SelectedUnit.IsNotNullOrWhiteSpace() &&
                AvailableUnits is not null &&
                AvailableUnits.Contains(ReportOptionsModel.SelectedUnit))
            {
                yield return $"Show {ReportOptionsModel.SelectedUnit} units per item";
            }

            foreach (string summary in base.Summary)
            {
                yield return summary;
            }
        }
    }

    public override void SetData(ItemResourceUnitAnalysisReportDto dto)
    {
        // The leading empty entry gives a "no unit" choice; keys "kg", "m3", "hr" become "", "m3",
        // "kg", "hr".
        var availableUnits = new List<string?> { "" };
        availableUnits.AddRange(dto.UnitTotals.Keys.OrderByDescending(k => k));
        AvailableUnits = availableUnits;
        // IsDirty is cleared after the unit list is replaced.
        IsDirty = false;
    }
}
