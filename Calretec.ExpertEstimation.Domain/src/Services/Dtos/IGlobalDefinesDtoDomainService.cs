/*
 * Declares building global define DTOs for a project. It produces either one list DTO from a
 * GlobalDefines object, or a sequence of single DTOs from a sequence of GlobalDefine entries.
 */
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IGlobalDefinesDtoDomainService
{
    GlobalDefineListDto CreateDefinesListDto(
        Guid projectId,
        GlobalDefines defines);


    IEnumerable<GlobalDefineDto> CreateGlobalDefineDtos(
        Guid projectId,
        IEnumerable<GlobalDefine> defines);
}
