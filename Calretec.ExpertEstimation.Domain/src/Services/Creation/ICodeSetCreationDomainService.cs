/*
 * Creates a code set in a project from an AddCodeSetRequest.
 */
using System;
using Calretec.ExpertEstimation.WebServices.CodeSet;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface ICodeSetCreationDomainService
    {
        AddCodeSetResponse Create(Guid projectId, AddCodeSetRequest request);
    }
}
