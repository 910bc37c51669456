/*
 * Assembles the per-quoter calculation context used by the quotation comparison. Build loads the
 * project's resource schedule, resource calculation results and matrix calculation results from
 * repositories and indexes them into dictionaries. It also looks up the quoter's independent cost
 * estimate, whose managed defines become a third set of variables beside the comparison's global
 * and take-off defines. The nested context class holds these lookups together with values passed
 * straight through from the comparison context, such as the result, project messages and
 * cancellation token. As a result, every quoter context built from one comparison context shares
 * those same objects.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.Context;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.Services.Calculators.QuotationComparison;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.QuotationComparison.ContextBuilders
{
    public class QuotationComparisonQuoterCalculationContextBuilder : IQuotationComparisonQuoterCalculationContextBuilder, IAmAQuotationComparisonCalculatorDependency
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        public QuotationComparisonQuoterCalculationContextBuilder(IMatricesCalculationResultsRepository matricesCalculationResultsRepository, IResourceScheduleRepository resourceScheduleRepository, IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        /// <summary>
        /// Turns the managed defines of an independent cost estimate into a GlobalVariables set,
        /// copying the name, value, description and reference of each define in list order.
        /// </summary>
        private GlobalVariables GetManagedDefines(ICostEstimateDomainModel independentCostEstimate)
        {
            // A missing cost estimate, missing managed defines or missing define list all fall
            // back to an empty list, so the result is an empty variable set rather than an
            // exception. For example, a quoter without an estimate gets no managed variables.
            var defines = independentCostEstimate?.ManagedDefines?.Defines ?? new List<IManagedDefineDomainModel>();
            var defineVariables = new GlobalVariables();
            foreach (var define in defines)
            {
                defineVariables.SetValue(define.Name, define.Value, define.Description, define.Reference);
            }
            
            return defineVariables;
        }

        public IQuotationComparisonQuoterCalculationContext Build(IQuotationComparisonComparisonCalculatorContext comparisonContext, IQuotationComparisonQuoterCalculationModel quoter)
        {
            // The three repositories are read by project id on every call. The comparison
            // calculator calls Build once per quoter, so with five quoters each repository is read
            // five times.
            var resourceSchedule = _resourceScheduleRepository.GetForRead(comparisonContext.ProjectId);
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(comparisonContext.ProjectId);
            var matricesCalculationResults = _matricesCalculationResultsRepository.GetForRead(comparisonContext.ProjectId);

            // Only resources of the updatable base resource type are kept, keyed by their id.
            var baseResourcesById = resourceSchedule.GetResourcesOfTypeById<IUpdatableBaseResource>();

            // Calculation results are re-keyed by their own Id and exposed through the summary
            // interface.
            var calculatedResourcesById = resourceScheduleCalculationResults.ItemsById.Values.ToDictionaryWithCapacity(resourceCalculationResult => resourceCalculationResult.Id, resourceCalculationResult => (IResourceCalculationResultSummary) resourceCalculationResult);
            // Matrix results are keyed by matrix name rather than by their repository id, so
            // lookups through the context go by matrix name.
            var matrixItemResultsByMatrixName = matricesCalculationResults.ItemsById.Values.ToDictionaryWithCapacity(r => r.MatrixName, r => (IMatrixCalculationResult)r);

            // The return value of TryGetValue is ignored. When the quoter has no entry,
            // independentCostEstimate stays null, which GetManagedDefines turns into empty
            // variables and which the context exposes as a null IndependentCostEstimate.
            comparisonContext.IndependentCostEstimateByQuoterId.TryGetValue(quoter.Id, out var independentCostEstimate);

            var managedDefineVariables = GetManagedDefines(independentCostEstimate);

            // The result, project messages, currencies and comparison model are passed as the same
            // objects held by the comparison context, so every quoter context refers to one shared
            // result and message list.
            return new QuotationComparisonQuoterCalculationContext(
                quoter,
                baseResourcesById,
                calculatedResourcesById,
                matrixItemResultsByMatrixName,
                comparisonContext.GlobalDefineVariables,
                comparisonContext.TakeOffDefineVariables,
                managedDefineVariables,
                comparisonContext.CancellationToken,
                comparisonContext.ProjectMessages,
                comparisonContext.QuotationComparisonCalculationModel,
                comparisonContext.ProjectCurrencies,
                comparisonContext.Result,
                comparisonContext.ProjectId,
                independentCostEstimate
            );
        }

        /// <summary>
        /// Holds the data one quoter calculation reads. The base class receives the project id,
        /// currencies, global and take-off defines, cancellation token and messages, while the
        /// managed defines reach only the combined Variables.
        /// </summary>
        private sealed class QuotationComparisonQuoterCalculationContext : QuotationComparisonCalculationContextBase, IQuotationComparisonQuoterCalculationContext
        {
            public QuotationComparisonQuoterCalculationContext(
                IQuotationComparisonQuoterCalculationModel quoter,
                Dictionary<Guid, Calretec.ExpertEstimation.Interfaces.IUpdatableBaseResource> baseResourcesById,
                Dictionary<Guid, IResourceCalculationResultSummary> calculatedResourcesById,
                IDictionary<string, IMatrixCalculationResult> matrixItemsByMatrixNameAndLocation,
                
                GlobalVariables globalDefineVariables,
                GlobalVariables takeOffDefineVariables,
                GlobalVariables managedDefinesVariables,

                CancellationToken cancellationToken,
                List<ProjectMessageTypes.ProjectMessage> projectMessages,
                QuotationComparisonCalculationModel quotationComparisonCalculationModel,
                ProjectCurrencyCalculationModel[] projectCurrencies,
                IQuotationComparisonCalculationResultDomainModel result,
                Guid projectId,
                ICostEstimateDomainModel independentCostEstimate
            ) : base(projectId, projectCurrencies, globalDefineVariables, takeOffDefineVariables, cancellationToken, projectMessages)
            {
                Quoter = quoter;
                BaseResourcesById = baseResourcesById;
                CalculatedResourcesById = calculatedResourcesById;
                MatrixItemResultsByMatrixName = matrixItemsByMatrixNameAndLocation;
                QuotationComparisonCalculationModel = quotationComparisonCalculationModel;
                Result = result;
                IndependentCostEstimate = independentCostEstimate;
                
                // Variables combines the global, take-off and managed define sets, with the last
                // two passed by parameter name.
                Variables = new Variables(globalDefineVariables, takeOffVariables: takeOffDefineVariables, managedVariables: managedDefinesVariables);
                // The comparison resources are indexed by ResourceId once per context, so a
                // resource can be found without scanning the list.
                ComparisonResourcesByResourceId = quotationComparisonCalculationModel.ComparisonResources.ToDictionaryWithCapacity(resource => resource.ResourceId);
            }

            public IQuotationComparisonQuoterCalculationModel Quoter { get; }
            public Dictionary<Guid, Calretec.ExpertEstimation.Interfaces.IUpdatableBaseResource> BaseResourcesById { get; }
            public Dictionary<Guid, IResourceCalculationResultSummary> CalculatedResourcesById { get; } 
            /// <summary>
            /// This is the only property with a setter, so code holding the context can replace the
            /// matrix lookup after construction.
            /// </summary>
            public IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }
            public Variables Variables { get; }
            public QuotationComparisonCalculationModel QuotationComparisonCalculationModel { get; }
            public Dictionary<Guid, QuotationComparisonResourceCalculationModel> ComparisonResourcesByResourceId { get; }
            public IQuotationComparisonCalculationResultDomainModel Result { get; }
            public ICostEstimateDomainModel IndependentCostEstimate { get; }
        }

    }
}
