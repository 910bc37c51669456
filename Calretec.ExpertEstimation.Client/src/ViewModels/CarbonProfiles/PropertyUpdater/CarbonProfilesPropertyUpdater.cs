/*
 * Gives carbon profile items a property updater by handing a set of lazily created update
 * strategies, each tagged with update metadata, to the generic item updater base. All behaviour
 * lives in that base.
 */
using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.PropertyUpdater;
using Calretec.ExpertEstimation.Enums.Fields;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.PropertyUpdater;

public sealed class CarbonProfilesPropertyUpdater : ItemPropertyUpdaterBase<CarbonProfileItemViewModel, CarbonProfileField>, ICarbonProfilesPropertyUpdater
{
    public CarbonProfilesPropertyUpdater(IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies)
        : base(updateStrategies)
    {
    }
}
