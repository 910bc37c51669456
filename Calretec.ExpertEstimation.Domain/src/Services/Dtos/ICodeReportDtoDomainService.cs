/*
 * Declares mapping of codes, each paired with its allocation result in a dictionary, into code-set
 * report DTOs. The caller supplies a parent level id, a code path string and the
 * ResourceUsageCalculator passed on to the mapping.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICodeReportDtoDomainService
{
    List<CodeForCodeSetReportDto> MapCodes(IDictionary<ICode, ICodeAllocationResult> codeResultsByCode,
        Guid parentLevelId, string codePath, ResourceUsageCalculator resourceUsageCalculator);
}
