/*
 * Scoped request with no members beyond the scope id it passes on.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule;

public class CollapseAllItemsClientRequest : ScopedClientRequestBase
{
    public CollapseAllItemsClientRequest(Guid scopeId) : base(scopeId) {}
}
