/*
 * Pairs a matrix id with a list of matrix template ids. The list is stored by reference, and both
 * properties can be replaced.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

using System;
using System.Collections.Generic;

public class MatrixTemplateCodeAllocationDataModel
{
	public MatrixTemplateCodeAllocationDataModel(Guid matrixId, List<Guid> matrixTemplateIds)
	{
		MatrixId = matrixId;
		MatrixTemplateIds = matrixTemplateIds;
	}

	public Guid MatrixId { get; set; }
	public List<Guid> MatrixTemplateIds { get; set; }
}
