/*
 * Exposes a carbon profile's id, name, description and category for binding, reading each value
 * live from the wrapped object rather than copying it.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources;

public sealed class ResourceCarbonProfileViewModel : PropertyChangedBaseEx, IIdentifiable
{
    private readonly ICarbonProfileBase _dataModel;

    public ResourceCarbonProfileViewModel(ICarbonProfileBase dataModel)
    {
        _dataModel = dataModel;
    }

    public Guid Id => _dataModel.Id;

    public string Name => _dataModel.Name;

    public string Description => _dataModel.Description;

    public string Category => _dataModel.Category;

    /// <summary>
    /// Returning the name lets lists and combo boxes that fall back to ToString show something
    /// readable.
    /// </summary>
    public override string ToString()
    {
        return Name;
    }
}
