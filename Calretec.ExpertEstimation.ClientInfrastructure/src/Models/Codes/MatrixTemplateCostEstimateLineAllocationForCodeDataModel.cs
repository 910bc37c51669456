/*
 * Immutable record tying a code to one cost estimate line reached through a given matrix and
 * matrix template.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

using System;

public class MatrixTemplateCostEstimateLineAllocationForCodeDataModel
{
	public MatrixTemplateCostEstimateLineAllocationForCodeDataModel(
		Guid matrixId,
		Guid matrixTemplateId,
		Guid costEstimateLineId)
	{
		MatrixId = matrixId;
		MatrixTemplateId = matrixTemplateId;
		CostEstimateLineId = costEstimateLineId;
	}

	public Guid MatrixId { get; }
	public Guid MatrixTemplateId { get; }
	public Guid CostEstimateLineId { get; }
}
