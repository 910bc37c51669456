using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Reports;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadResults;

/// <summary>
/// A spread results line offered for selection: the report line from the server with the cost
/// schedule item it belongs to, and whether it is selected.
/// </summary>
public class SpreadResultsReportItemSelectionModel : PropertyChangedBase
{
    private bool _isSelected;

    public SpreadResultsReportItemSelectionModel(SpreadResultReportItemDto reportItem, CostScheduleItemDataModel item, bool isSelected)
    {
        ReportItem = reportItem;
        Item = item;
        _isSelected = isSelected;
    }

    public SpreadResultReportItemDto ReportItem { get; }

    public CostScheduleItemDataModel Item { get; }

    public Guid Id => ReportItem.Id;

    public int LineNumber => ReportItem.LineNumber;

    public string ItemNumber => ReportItem.ItemNumber;

    public string Description => ReportItem.Description;

    public string Unit => ReportItem.Unit;

    public bool IsTextOnly => ReportItem.IsTextOnly;

    public bool IsProvisional => ReportItem.IsProvisional;

    public bool IsFormula => ReportItem.IsFormula;

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            if (_isSelected == value) return;
            _isSelected = value;
            NotifyOfPropertyChange(nameof(IsSelected));
        }
    }
}
