/*
 * Same members as IsUserColumnNameAvailableClientRequest: the string goes to the generic
 * uniqueness base, while Id and UserColumnType are stored with private setters.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectProperties;

public class IsUserColumnReferenceAvailableClientRequest : IsTargetValueUniqueClientRequest<string>
{
    public IsUserColumnReferenceAvailableClientRequest(Guid id, String name, UserColumnType type) : base(name)
    {
        Id = id;
        Type = type;
    }

    public Guid Id { get; private set; }

    public UserColumnType Type { get; private set; }
}
