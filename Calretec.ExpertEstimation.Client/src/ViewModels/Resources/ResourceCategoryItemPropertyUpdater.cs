/*
 * Applies field updates to resource category folder items, with the update work done in the base
 * class. The constructor passes the base class its update strategies, which are created lazily and
 * paired with metadata.
 */
using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Client.Infrastructure.PropertyUpdater;
using Calretec.ExpertEstimation.Dtos.Resources;

#nullable enable
namespace Calretec.ExpertEstimation.Client.ViewModels.Resources;

public sealed class ResourceCategoryItemPropertyUpdater
    : ItemPropertyUpdaterBase<FolderItemViewModel, ResourceCategoryFolderFields>, IResourceCategoryItemPropertyUpdater
{
    public ResourceCategoryItemPropertyUpdater(
        IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies) : base(updateStrategies)
    {
    }
}
