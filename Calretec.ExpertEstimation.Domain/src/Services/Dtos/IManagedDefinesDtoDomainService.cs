using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

/// <summary>
/// Converts managed defines to DTOs.
/// </summary>
public interface IManagedDefinesDtoDomainService
{
    /// <summary>
    /// Convert managed defines into managed define dtos
    /// </summary>
    ManagedDefineListDto CreateDefinesListDto(
        Guid projectId,
        IManagedDefines defines);

    /// <summary>
    /// Convert managed defines into managed define dtos
    /// </summary>
    IEnumerable<ManagedDefineDto> ToManagedDefineDtos(
        Guid projectId,
        IEnumerable<IManagedDefine> defines);
}
