/*
 * Adds a code to a code set at the given level of a project.
 */
using System;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface ICodeCreationDomainService
    {
        AddCodeResponse AddCode(Guid projectId, Guid codeSetId, Guid levelId);
    }
}
