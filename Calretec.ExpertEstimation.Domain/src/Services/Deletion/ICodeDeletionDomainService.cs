/*
 * Declares removal of a list of codes from one code set in a project, returning a response.
 */
using Calretec.ExpertEstimation.WebServices.Code;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface ICodeDeletionDomainService
{
    RemoveCodesResponse RemoveCodes(Guid projectId, Guid codeSetId, List<Guid> codeIds);
}
