/*
 * Uniqueness check on a name passed to the generic base, with the Id stored alongside.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Metrics;

public class IsNameAvailableClientRequest : IsTargetValueUniqueClientRequest<string>
{
    public IsNameAvailableClientRequest(Guid id, String name) : base(name)
    {
        Id = id;
    }

    public Guid Id { get; private set; }
}
