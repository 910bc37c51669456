/*
 * Domain service that changes the cost estimates of a project. It sets what an estimate represents
 * and adjusts quantities, applies an update DTO, saves question and managed defines, adds
 * estimates and pastes clipboard estimate data. Every call takes the project id first, and most
 * return the changed estimate or defines.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface ICostEstimatesUpdateDomainService
    {
        /// <summary>
        /// parentQuantity is nullable, so the adjustment can be requested without a parent
        /// quantity.
        /// </summary>
        ICostEstimate SetEstimateRepresentsAndAdjustQuantities(Guid projectId, Guid costEstimateId, EstimateRepresents newRepresents, decimal? parentQuantity);
        ICostEstimate UpdateCostEstimateFromDto(Guid projectId, Guid costEstimateId, UpdateCostEstimateDto updatedCostEstimate);
        /// <summary>
        /// Returns updatable estimates keyed by id for the requested ids; because a set is passed,
        /// each id is requested only once.
        /// </summary>
        IDictionary<Guid, IUpdatableCostEstimate> GetCostEstimatesByIdForUpdating(Guid projectId, ISet<Guid> estimateIds);

        IQuestionDefines SaveQuestionDefines(Guid projectId, Guid costEstimateId, QuestionDefineDto[] updatedQuestionDefines);
        IManagedDefines SaveManagedDefines(Guid projectId, Guid costEstimateId, ManagedDefineDto[] defines);

        void AddCostEstimate(Guid projectId, CostEstimate costEstimate);
        /// <summary>
        /// Pastes clipboard estimate data into an existing updatable estimate, mapping pasted
        /// resource ids and changed define names through the lookups passed in. By default, line
        /// counts need not match, existing lines are mapped over, clipboard lines are not converted
        /// to the source estimate mode, and quantityFactor is 1.0m.
        /// </summary>
        CostEstimatePasteResponse PasteEstimate(Guid projectId, 
            CostEstimateDetailsClipboardModel costEstimateClipboardModel, 
            CostEstimateCalculationMode estimateMode, 
            IUpdatableCostEstimate costEstimate, 
            IEnumerable<IResource> currentProjectResources, 
            Matrices matrices,
            IDictionary<Guid, Guid> newResourceIdByPastedResourceId,
            IReadOnlyDictionary<string, string> changedDefineMappings, 
            ItemIdLookupsContext itemLookupsContext, 
            bool costEstimateLineCountMustMatchExistingData = false, 
            bool mapOverExistingCostEstimateLines = true, 
            bool convertClipboardLinesToSourceEstimateMode = false, 
            decimal quantityFactor = 1.0m);
    }
}
