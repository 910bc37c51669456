/*
 * Contract for calculating one matrix item from its cost estimate template, the variables in scope
 * and already calculated resources, returning a single result object.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;


namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Matrix
{
    public interface IMatrixItemCalculatorDomainService
    {
        /// <summary>
        /// Takes a mutable list of project messages, so a call can append messages there as well as
        /// return a result. Both outputMatrixAttributes and resourceIdsByName map names to Guid ids
        /// for lookups.
        /// </summary>
        IMatrixItemCalculationResult CalculateMatrixItem(
            string matrixName,
            MatrixItem item,            
            MatrixCostEstimateTemplate costEstimateTemplate,
            Variables variables,            
            IDictionary<string, Guid> outputMatrixAttributes,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResources,
            IDictionary<string, Guid> resourceIdsByName,
            IList<ProjectMessage> projectMessages);
    }
}
