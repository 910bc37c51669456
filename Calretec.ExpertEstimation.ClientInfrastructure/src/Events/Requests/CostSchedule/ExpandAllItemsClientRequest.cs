/*
 * Scoped request with no members of its own beyond the scope id it passes on.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule;

public class ExpandAllItemsClientRequest : ScopedClientRequestBase
{
    public ExpandAllItemsClientRequest(Guid scopeId) : base(scopeId) {}
}
