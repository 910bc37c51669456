/*
 * Declares the creation operations for subcontractor comparisons and for the subcontractors inside
 * them. Every call is scoped by a project id and returns a response object. The reinsert methods
 * take read-only collections of reinsert models rather than single DTOs.
 */
using System.Collections.Generic;
using System;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Creation;

public interface ISubcontractorComparisonCreationDomainService
{
    AddComparisonResponse AddComparison(Guid projectId, SubcontractorComparisonDto dto);
    ReInsertComparisonsResponse ReinsertComparisons(Guid projectId, IReadOnlyCollection<SubcontractorComparisonReinsertModel> dtos);
    /// <summary>
    /// The subcontractor is added to one comparison inside the project, and the boolean chooses
    /// whether self-performed cost estimates are copied to it.
    /// </summary>
    AddSubcontractorResponse AddSubcontractor(Guid projectId, Guid subcontractorComparisonId, SubcontractorDto dto, bool copySelfPerformedCostEstimates);
    ReinsertSubcontractors ReinsertSubcontractors(Guid projectId, Guid subcontractorComparisonId, IReadOnlyCollection<SubcontractorReinsertModel> dtos);
}
