using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Codes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.PropertyUpdater;

/// <summary>
/// Updates a field of code rows through the registered update strategies.
/// </summary>
public interface ICodePropertyUpdater
{
    void SetUpdatesLockScope(Guid lockScope);

    void DoUpdate(IReadOnlyCollection<CodeViewModel> items, CodeFields field, object newValue, IReadOnlyCollection<object> previousValues = null);
}
