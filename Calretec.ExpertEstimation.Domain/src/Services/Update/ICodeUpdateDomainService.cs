/*
 * Declares edits to codes within a project: re-parenting, descriptions, names, lookup values,
 * units and quantities, each taking the project id and per-code requests. Allocation removal is
 * addressed by code set id and a list of code ids, while RestoreCodeAllocations is addressed by an
 * undoable operation id alone.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ICodeUpdateDomainService
    {
        /// <summary>
        /// The undoable operation id is nullable, so callers may pass null.
        /// </summary>
        ParentIdUpdateResponse UpdateParentIds(Guid projectId, UpdateCodeParentsIdRequestDto request, Guid? undoableOperationId);
        UpdateDescriptionsResponse UpdateDescriptions(Guid projectId, List<UpdateCodeDescriptionRequestDto> requests);
        UpdateNamesResponse UpdateNames(Guid projectId, List<UpdateCodeNameRequestDto> requests);
        /// <summary>
        /// Lookup values arrive as an IReadOnlyCollection rather than the List used by the sibling
        /// calls.
        /// </summary>
        UpdateLookupValuesResponse UpdateLookupValues(Guid projectId, IReadOnlyCollection<UpdateCodeLookupValueRequestDto> requests);
        UpdateUnitsResponse UpdateUnits(Guid projectId, List<UpdateCodeUnitRequestDto> requests);
        UpdateQuantitiesResponse UpdateQuantities(Guid projectId, List<UpdateCodeQuantityRequestDto> requests);
        RemoveCodeAllocationsResponse RemoveCodeAllocations(Guid projectId, Guid codeSetId, List<Guid> codeIds);
        RestoreCodeAllocationsResponse RestoreCodeAllocations(Guid projectId, Guid undoableOperationId);
    }
}
