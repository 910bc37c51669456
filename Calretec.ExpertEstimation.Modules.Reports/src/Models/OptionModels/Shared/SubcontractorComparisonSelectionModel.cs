using System;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;

/// <summary>
/// A subcontractor comparison offered for selection in a report's comparison filter, with the
/// figures shown beside it. Selection changes notify, so the filter can follow them.
/// </summary>
public class SubcontractorComparisonSelectionModel : PropertyChangedBase
{
    private bool _isSelected;

    public Guid Id { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public string Status { get; set; }

    public int Rank { get; set; }

    public string SelectedSubcontractorName { get; set; }

    public decimal? IndependentCostEstimateValue { get; set; }

    public decimal PercentDifference { get; set; }

    public decimal? TotalQuotedValue { get; set; }

    public decimal? TotalSelfPerformedValue { get; set; }

    public decimal? TotalSubcontractorValue { get; set; }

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
