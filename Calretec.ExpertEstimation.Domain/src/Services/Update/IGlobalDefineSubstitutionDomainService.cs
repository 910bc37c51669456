/*
 * Declares global define substitution for a project. Both calls take the defines to replace, one
 * substitute define name, prorata quantity requests and the project's locks, and both return
 * SubstituteGlobalDefineResponse.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IGlobalDefineSubstitutionDomainService
    {
        SubstituteGlobalDefineResponse SubstituteGlobalDefine(Guid projectId, string[] globalDefinesToSubstitute, string substituteGlobalDefine, UpdateQuantityRequestDto[] prorataRequests, LockDto[] projectLocks);
        SubstituteGlobalDefineResponse SubstituteGlobalDefineUsage(Guid projectId, string[] globalDefinesToSubstitute, string substituteGlobalDefine, UpdateQuantityRequestDto[] prorataRequests, LockDto[] projectLocks);
    }
}
