/*
 * Wraps a take-off set for a selection list: id, name, description and reference are read through
 * from the wrapped TakeOffSetModel, which must be non-null before they are read, and IsSelected is
 * the only mutable state, raising a change notification only when its value actually changes.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.TakeOff;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;

public class TakeOffSetSelectionModel : PropertyChangedBaseEx
{
    private readonly TakeOffSetModel _model;
    private bool _isSelected;

    public TakeOffSetSelectionModel(TakeOffSetModel model, bool isSelected = false)
    {
        _model = model;
        IsSelected = isSelected;
    }

    /// <summary>
    /// Copies the view model's Id, Name, Description and Reference into a new TakeOffSetModel and
    /// hands it to the first constructor.
    /// </summary>
    public TakeOffSetSelectionModel(TakeOffSetViewModel viewModel, bool isSelected = false)
        : this(new TakeOffSetModel { Id = viewModel.Id, Name = viewModel.Name, Description = viewModel.Description, Reference = viewModel.Reference }, isSelected)
    {
    }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Returning on an equal value stops redundant assignments from raising change events.
            if (Equals(_isSelected, value))
                return;

            _isSelected = value;
            NotifyOfPropertyChange(() => IsSelected);
        }
    }

    public Guid Id => _model.Id;
    public string Name => _model.Name;
    public string Description => _model.Description;
    public string Reference => _model.Reference;
}
