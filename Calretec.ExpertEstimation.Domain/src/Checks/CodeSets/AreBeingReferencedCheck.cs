/*
 * Carries code set ids into a reference check with an empty CheckResults list. Both properties
 * have public setters and neither is null-checked.
 */
namespace Calretec.ExpertEstimation.Domain.Checks.CodeSets;

using System;
using System.Collections.Generic;

public class AreBeingReferencedCheck : ProjectRelatedCheck
{
    public Guid[] CodeSetIds { get; set; }
    public AreBeingReferencedCheck(Guid projectId, Guid[] codeSetIds) : base(projectId)
    {
        CodeSetIds = codeSetIds;

        CheckResults = new List<string>();
    }

    public List<string> CheckResults { get; set; }
}
