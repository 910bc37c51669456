/*
 * Uniqueness check on a matrix name passed to the generic base, with the matrix Id kept alongside.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Matrices;

public class IsMatrixNameAvailableClientRequest : IsTargetValueUniqueClientRequest<String>
{
    public IsMatrixNameAvailableClientRequest(Guid id, String name) : base(name)
    {
        Id = id;
    }

    public Guid Id { get; private set; }
}
