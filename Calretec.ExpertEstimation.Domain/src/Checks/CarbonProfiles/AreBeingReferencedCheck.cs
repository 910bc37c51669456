/*
 * Carries a carbon profile's id and name into a reference check. Handlers add messages to
 * CheckResults and set the flag.
 */
namespace Calretec.ExpertEstimation.Domain.Checks.CarbonProfiles;

using System;
using System.Collections.Generic;

public sealed class AreBeingReferencedCheck : ProjectRelatedCheck
{
    public List<string> CheckResults { get; } = new();

    public AreBeingReferencedCheck(Guid projectId, Guid carbonProfileId, string carbonProfileName) : base(projectId)
    {
        CarbonProfileName = carbonProfileName;
        CarbonProfileId = carbonProfileId;
    }

    public string CarbonProfileName { get; private set; }
    public Guid CarbonProfileId { get; }

    /// <summary>
    /// False until SetIsBeingReferenced is called, and it can only be changed through that method.
    /// </summary>
    public bool IsBeingReferenced { get; private set; }

    public void SetIsBeingReferenced(bool isBeingReferenced)
    {
        IsBeingReferenced = isBeingReferenced;
    }
}
