/*
 * Declares deletion of cost estimate templates from one matrix in a project, given a list of
 * template ids and returning an array of reinsert models.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IMatrixCostEstimateTemplateDeletionDomainService
{
    MatrixCostEstimateTemplateReInsertModel[] DeleteMatrixCostEstimateTemplates(
        Guid projectId, Guid matrixId, List<Guid> matrixCostEstimateTemplateIds);
}
