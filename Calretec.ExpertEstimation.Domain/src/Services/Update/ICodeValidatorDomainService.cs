/*
 * Declares the checks for a code re-parenting request, each yielding ResponseMessage values. Two
 * checks consume outputs of ICodePreprocessorDomainService, while ParentsExist reads the raw
 * request against the known codes.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ICodeValidatorDomainService
    {
        IEnumerable<ResponseMessage> NoAssignmentToMisallocation(List<KeyValuePair<ICode, Guid>> codeUpdateInfo, IEnumerable<ICode> items);
        IEnumerable<ResponseMessage> NoNamingConflict(Dictionary<Guid, List<string>> childNameForParentId);
        IEnumerable<ResponseMessage> ParentsExist(UpdateCodeParentsIdRequestDto codeSetRequest, IEnumerable<ICode> items);
        IEnumerable<ResponseMessage> NoReParentingMisallocationToRoot(List<KeyValuePair<ICode, Guid>> codeUpdateInfo);
    }
}
