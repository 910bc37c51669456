using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;

/// <summary>
/// A resource offered for selection in a report's resource filter, shown with its folder and its
/// share of the project's estimated total.
/// </summary>
public class ResourceSelectionModel : PropertyChangedBase
{
    private readonly IResourceModel _resource;
    private IFolderModel _folder;
    private bool _isSelected;
    private decimal? _percentageOfProject;

    public ResourceSelectionModel(IResourceModel resource, IFolderModel folder, bool isSelected)
    {
        _resource = resource;
        _folder = folder;
        _isSelected = isSelected;
    }

    public Guid ResourceId => _resource.Id;

    public Guid FolderId => _resource.FolderId;

    public string FolderPath => _folder?.FolderPath;

    /// <summary>
    /// True when the resource has moved to another folder since this model was made.
    /// </summary>
    public bool IsFolderOutOfDate => _folder == null || _folder.Id != _resource.FolderId;

    public string ResourceName => _resource.Name;

    public string Description => _resource.Description;

    public ResourceType ResourceType => _resource.ResourceType;

    public ResourceState ResourceState => _resource.State;

    public string Unit => _resource.Unit;

    public string Supplier => _resource.Supplier;

    public decimal? BaseRate => _resource.BaseRate;

    public decimal CalculatedRate => _resource.CalculatedRate;

    public decimal? SellRate => _resource.SellRate;

    public decimal? AppliedFactor => _resource.AppliedFactor;

    public decimal? BaseQuantity => _resource.BaseQuantity;

    public decimal? UseInProject => _resource.UseInProject;

    public decimal? ValueInProject => _resource.ValueInProject;

    public DateTimeOffset? RateLastChanged => _resource.RateLastChanged;

    public decimal? PercentageOfProject => _percentageOfProject;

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

    public void UpdateFolder(IFolderModel folder)
    {
        _folder = folder;
        NotifyOfPropertyChange(nameof(FolderPath));
        NotifyOfPropertyChange(nameof(IsFolderOutOfDate));
    }

    /// <summary>
    /// The resource's value in project as a percentage of <paramref name="total"/>; none when the
    /// total is zero or the value unknown.
    /// </summary>
    public void UpdatePercentageOfProject(decimal total)
    {
        _percentageOfProject = total == 0m || !_resource.ValueInProject.HasValue
            ? (decimal?)null
            : _resource.ValueInProject.Value / total * 100m;
        NotifyOfPropertyChange(nameof(PercentageOfProject));
    }
}
