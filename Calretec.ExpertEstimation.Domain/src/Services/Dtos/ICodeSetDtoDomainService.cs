/*
 * Declares two code-set DTO builders for a project. One includes the set's items, and the other
 * also includes allocation results.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICodeSetDtoDomainService
{
    CodeSetDto ToCodeSetWithItemsDto(Guid projectId, ICodeSet codeSet);
    CodeSetDto ToCodeSetWithItemsAndAllocationResultsDto(Guid projectId, ICodeSet codeSet);
}
