/*
 * Declares two preprocessing steps for a code re-parenting request. Both read the request against
 * the full list of codes. Their outputs match the inputs of the NoNamingConflict and
 * NoAssignmentToMisallocation checks in ICodeValidatorDomainService.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ICodePreprocessorDomainService
    {
        Dictionary<Guid, List<string>> GetChildNames(UpdateCodeParentsIdRequestDto updateCodeParentsIdRequest, List<ICode> allCodes);
        List<KeyValuePair<ICode, Guid>> GetCodeUpdateInfo(UpdateCodeParentsIdRequestDto updateCodeParentsIdRequest, List<ICode> allCodes);
    }
}
