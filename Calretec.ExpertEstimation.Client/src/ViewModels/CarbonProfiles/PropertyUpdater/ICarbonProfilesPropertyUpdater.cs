using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums.Fields;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.PropertyUpdater;

/// <summary>
/// Updates a field of carbon profile rows through the registered update strategies.
/// </summary>
public interface ICarbonProfilesPropertyUpdater
{
    void SetUpdatesLockScope(Guid lockScope);

    void DoUpdate(IReadOnlyCollection<CarbonProfileItemViewModel> items, CarbonProfileField field, object newValue, IReadOnlyCollection<object> previousValues = null);
}
