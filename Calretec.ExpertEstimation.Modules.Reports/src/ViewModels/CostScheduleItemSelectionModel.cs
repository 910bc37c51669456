using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels;

/// <summary>
/// A cost schedule item offered for selection in a report's item filter, with whether it is
/// selected. Selection changes notify, so the filter can follow them.
/// </summary>
public class CostScheduleItemSelectionModel : PropertyChangedBase
{
    private bool _isSelected;

    public CostScheduleItemSelectionModel(CostScheduleItemDataModel item, bool isSelected)
    {
        Item = item;
        _isSelected = isSelected;
    }

    public CostScheduleItemDataModel Item { get; }

    public Guid Id => Item.Id;

    public int LineNumber => Item.LineNumber;

    public string ItemNumber => Item.ItemNumber;

    public string Description => Item.Description;

    public string Unit => Item.Unit;

    public CostScheduleItemMode Mode => Item.Mode;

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
