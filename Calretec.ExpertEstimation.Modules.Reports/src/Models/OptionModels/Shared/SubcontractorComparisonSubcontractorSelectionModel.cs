using System;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Shared;

/// <summary>
/// A subcontractor of a comparison offered for selection in the subcontractor details report,
/// shown with its comparison and whether it is that comparison's selected subcontractor.
/// </summary>
public class SubcontractorComparisonSubcontractorSelectionModel : PropertyChangedBase
{
    private bool _isSelected;

    public Guid Id { get; set; }

    public Guid ComparisonId { get; set; }

    public string ComparisonName { get; set; }

    public string Name { get; set; }

    public string SelectedState { get; set; }

    public bool IsExcluded { get; set; }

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
