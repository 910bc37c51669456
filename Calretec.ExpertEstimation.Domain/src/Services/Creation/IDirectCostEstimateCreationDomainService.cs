/*
 * Creates direct cost estimates, either by building one from a calculation mode and what it
 * represents, or by adding an estimate object that is already built.
 */
using System;

using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IDirectCostEstimateCreationDomainService
    {
        /// <summary>
        /// Marked Obsolete; AddCostEstimate takes an already built CostEstimate instead.
        /// </summary>
        [Obsolete]
        IUpdatableCostEstimate CreateCostEstimate(
            Guid projectId,
            CostEstimateCalculationMode costEstimateMode,
            EstimateRepresents costEstimateRepresents
        );

        /// <summary>
        /// Returns a bool; the contract does not say what false means.
        /// </summary>
        bool AddCostEstimate(Guid projectId, CostEstimate costEstimate);
    }
}
