/*
 * Three ToDto overloads go one level deeper with each added id: the comparison, then a
 * subcontractor within it, then one of that subcontractor's items.
 */
using System;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface ISubcontractorComparisonDtoDomainService
	{
		SubcontractorComparisonDto ToDto(Guid projectId, Guid subcontractorComparisonId);
		SubcontractorDto ToDto(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId);
		SubcontractorItemDto ToDto(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, Guid itemId);
	}
}
