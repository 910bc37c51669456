using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Resources;

/// <summary>
///     Represents an undo step for resource substitution performed on a matrix cost
///     estimate template.
/// </summary>
public class UndoMatrixCostEstimateTemplateResourceSubstitutionStep : UndoableOperationStep
{
    private readonly IMatricesRepository _matricesRepository;

    /// <summary>
    ///     Creates a new instance of the
    ///     <see cref="UndoMatrixCostEstimateTemplateResourceSubstitutionStep" /> class.
    /// </summary>
    public UndoMatrixCostEstimateTemplateResourceSubstitutionStep(IUnitOfWork unitOfWork,
        IMatricesRepository matricesRepository) : base(unitOfWork)
    {
        _matricesRepository = matricesRepository;
    }

    /// <summary>
    ///     Gets or sets the ID of the project the step belongs to.
    /// </summary>
    public Guid ProjectId { get; set; }

    /// <summary>
    ///     Gets or sets the resource ID per cost estimate line Id.
    /// </summary>
    public IDictionary<Guid, Guid?> ResourceIdsByCostEstimateLineId { get; set; }

    /// <inheritdoc />
    public override bool Execute(UndoContext context)
    {
        //Update matrix cost estimate template cost lines
        var matrices = _matricesRepository.GetForWrite(ProjectId, UnitOfWork);
        // As with group resources, a template is locked when its Id matches any project lock
        // record Id.
        var lockedMatrixCostEstimateTemplates = context.ProjectLocks.Select(l => l.RecordId).ToHashSet();
        foreach (var matrix in matrices.ItemsById.Values)
        {
            foreach (var costEstimateTemplate in matrix.MatrixCostEstimateTemplateList.Items)
            {
                // Only concrete CostEstimateLine entries can be reassigned; other line types are
                // ignored.
                foreach (var costEstimateLine in costEstimateTemplate.CostEstimate.Lines.OfType<CostEstimateLine>())
                {
                    if (!ResourceIdsByCostEstimateLineId.ContainsKey(costEstimateLine.Id))
                    {
                        continue;
                    }

                    if (lockedMatrixCostEstimateTemplates.Contains(costEstimateTemplate.Id))
                    {
                        throw new ExpertEstimationException(
                            "Substitution cannot be performed because a Matrix Cost Estimate Template is locked.");
                    }

                    //Recalculate the matrix items that use this cost estimate template
                    var itemIds = matrix.MatrixItemList.Items
                        .Where(mi => mi.MatrixCostEstimateTemplateId == costEstimateTemplate.Id).Select(mi => mi.Id)
                        .ToArray();
                    // This is scheduled once per reverted line, so a template with several
                    // affected lines schedules the same matrix items more than once.
                    UnitOfWork.ScheduleCalculation(ProjectId, ScheduledCalculationType.MatrixItems,
                        matrix.Id, itemIds);

                    var resourceId = ResourceIdsByCostEstimateLineId[costEstimateLine.Id];
                    // Unlike the group step, the target is set as given, including null, with no
                    // check that the resource exists or could form a cycle.
                    costEstimateLine.SetResource(resourceId);
                }
            }
        }

        return true;
    }
}
