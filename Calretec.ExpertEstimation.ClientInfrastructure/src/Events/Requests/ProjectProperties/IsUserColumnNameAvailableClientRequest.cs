/*
 * Uniqueness check on a column name passed to the generic base, with an Id and a UserColumnType
 * fixed at construction. It matches the reference-availability request field for field.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectProperties;

public class IsUserColumnNameAvailableClientRequest : IsTargetValueUniqueClientRequest<string>
{
    public IsUserColumnNameAvailableClientRequest(Guid id, String name, UserColumnType type) : base(name)
    {
        Id = id;
        Type = type;
    }

    public Guid Id { get; private set; }

    public UserColumnType Type { get; private set; }
}
