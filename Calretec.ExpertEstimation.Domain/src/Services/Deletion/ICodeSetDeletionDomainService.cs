/*
 * Declares removal of code sets in a project, as described by a request object.
 */
using Calretec.ExpertEstimation.WebServices.CodeSet;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface ICodeSetDeletionDomainService
{
    RemoveCodeSetsResponse RemoveCodeSets(Guid projectId, RemoveCodeSetsRequest request);
}
