/*
 * Declares a round trip between a cost estimate and its re-insert model. ToReInsertModel captures
 * an estimate, and FromReInsertModel builds an updatable estimate for a given project.
 */
using System;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public interface ICostEstimateReInsertDomainService
    {
        CostEstimateReInsertModel ToReInsertModel(ICostEstimate costEstimate);

        IUpdatableCostEstimate FromReInsertModel(Guid projectId, CostEstimateReInsertModel costEstimate);
    }
}
