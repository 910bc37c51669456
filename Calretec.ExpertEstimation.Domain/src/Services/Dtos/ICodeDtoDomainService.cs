/*
 * Declares mapping of codes to CodeDto, either one code or a sequence, with the owning code set id
 * passed alongside.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICodeDtoDomainService
{
    CodeDto ToDto(Guid codeSetId, ICode code);
    IEnumerable<CodeDto> ToDtos(Guid codeSetId, IEnumerable<ICode> codes);
}
