/*
 * Uniqueness check on a calendar name passed to the generic base, keeping the Id beside it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectProperties;

public class IsCalendarNameAvailableClientRequest : IsTargetValueUniqueClientRequest<String>
{
    public IsCalendarNameAvailableClientRequest(Guid id, String name) : base(name)
    {
        Id = id;
    }

    public Guid Id { get; private set; }
}
