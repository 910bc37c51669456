/*
 * Derives a per-comparison calculator context from the project-level calculation context. Build
 * copies the project Id, cancellation token, both variable sets, currencies, project messages and
 * the quoter-to-estimate lookup from the parent, and pairs them with one quotation comparison
 * model. The new context starts with a fresh, empty result for that comparison and an index of its
 * comparison resources by Id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders
{
    public class QuotationComparisonComparisonCalculatorContextBuilder : IQuotationComparisonComparisonCalculatorContextBuilder, IAmAQuotationComparisonCalculatorDependency
    {
        /// <summary>
        /// Called once per comparison; the ProjectMessages list and the quoter lookup handed on are
        /// the parent's own instances, not new ones.
        /// </summary>
        public IQuotationComparisonComparisonCalculatorContext Build(
            IQuotationComparisonCalculationContext quotationComparisonCalculationContext,
            QuotationComparisonCalculationModel quotationComparisonCalculationModel)
        {
            // Global defines are passed before take-off defines here, matching this constructor's
            // parameters, which in turn pass them on in the base constructor's order.
            return new QuotationComparisonComparisonCalculatorContext(
                quotationComparisonCalculationModel,
                quotationComparisonCalculationContext.CancellationToken,
                quotationComparisonCalculationContext.ProjectId,
                quotationComparisonCalculationContext.GlobalDefineVariables,
                quotationComparisonCalculationContext.TakeOffDefineVariables,
                quotationComparisonCalculationContext.ProjectMessages,
                quotationComparisonCalculationContext.ProjectCurrencies,
                quotationComparisonCalculationContext.IndependentCostEstimateByQuoterId);
        }

        /// <summary>
        /// Holds one comparison model plus lookups derived from it; the properties have no setters,
        /// so only the Result object's own members can change afterwards.
        /// </summary>
        private sealed class QuotationComparisonComparisonCalculatorContext : QuotationComparisonCalculationContextBase, IQuotationComparisonComparisonCalculatorContext
        {
            public QuotationComparisonCalculationModel QuotationComparisonCalculationModel { get; }

            public IQuotationComparisonCalculationResultDomainModel Result { get; }

            public Dictionary<Guid, QuotationComparisonResourceCalculationModel> ComparisonResourcesById { get; }

            public Dictionary<Guid, ICostEstimateDomainModel> IndependentCostEstimateByQuoterId { get; }

            public QuotationComparisonComparisonCalculatorContext(
                QuotationComparisonCalculationModel quotationComparisonDomainModel,
                CancellationToken cancellationToken,
                Guid projectId,
                GlobalVariables globalDefineVariables,
                GlobalVariables takeOffDefineVariables,
                List<ProjectMessage> projectMessages,
                ProjectCurrencyCalculationModel[] projectCurrencies,
                Dictionary<Guid, ICostEstimateDomainModel> independentCostEstimateByQuoterId)
                : base(projectId, projectCurrencies, globalDefineVariables, takeOffDefineVariables, cancellationToken, projectMessages)
            {
                QuotationComparisonCalculationModel = quotationComparisonDomainModel;
                IndependentCostEstimateByQuoterId = independentCostEstimateByQuoterId;
                // The result is created fresh from the comparison Id; entries in the parent's
                // PreviousResults are not copied into it.
                Result = new QuotationComparisonCalculationResultDomainModel(quotationComparisonDomainModel.Id);
                // Indexes the comparison resources by Id once per context, so later lookups by Id
                // need not scan ComparisonResources.
                ComparisonResourcesById = quotationComparisonDomainModel.ComparisonResources.ToDictionaryWithCapacity(resource => resource.Id, resource => resource);
            }
        }
    }
}
