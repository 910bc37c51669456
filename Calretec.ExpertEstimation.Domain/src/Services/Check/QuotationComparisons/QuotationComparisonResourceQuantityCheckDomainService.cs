/*
 * Checks every quotation comparison of a project for resources whose quoted quantity differs from
 * the quantity used in the project's estimated costs, and records one project message for each
 * comparison that has any. It reads the resource schedule, the comparisons and the estimated
 * resource usage for the same project id, and builds the messages in memory. It then registers a
 * callback with the unit of work that writes them. When that callback runs, it keeps the other
 * message types from the QuotationComparison source and replaces the whole set for that source, so
 * mismatch messages from an earlier run are dropped rather than added to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Services.Check.QuotationComparisons
{
    /// <inheritdoc cref="IQuotationComparisonResourceQuantityCheckDomainService"/>
    public class QuotationComparisonResourceQuantityCheckDomainService : DomainServiceThatWritesAggregates, IQuotationComparisonResourceQuantityCheckDomainService
    {
        private readonly IEstimatedCostsRepository _estimatedCostsRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private const string ProjectMessageError = "Mismatched Resource Usages";

        /// <summary />
        public QuotationComparisonResourceQuantityCheckDomainService(IUnitOfWork unitOfWork,
                                                                            IEstimatedCostsRepository estimatedCostsRepository,
                                                                            IProjectMessageManagementDomainService projectMessageManagementDomainService,
                                                                            IResourceScheduleRepository resourceScheduleRepository,
                                                                            IQuotationComparisonRepository quotationComparisonRepository,
                                                                            IProjectMessagesQueryDomainService projectMessagesQueryDomainService) : base(unitOfWork)
        {
            _estimatedCostsRepository = estimatedCostsRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _quotationComparisonRepository = quotationComparisonRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        /// <inheritdoc cref="IQuotationComparisonResourceQuantityCheckDomainService.CheckProjectComparisonsForMismatchedResourceQuantities" />
        public void CheckProjectComparisonsForMismatchedResourceQuantities(Guid projectId)
        {
            // Only resources in the schedule are checked; a quote line whose resource is not found
            // here is skipped entirely.
            IDictionary<Guid, IUpdatableResource> resourcesById = _resourceScheduleRepository.GetForRead(projectId, false).ItemsById;
            var quotationComparisons = _quotationComparisonRepository.GetForRead(projectId, false);
            IReadOnlyResourceUsage resourceUsage = _estimatedCostsRepository.GetForRead(projectId, false).ProjectEstimatedCosts.ResourceUsage;
            List<ProjectMessage> projectMessages = new List<ProjectMessage>();

            foreach (IQuotationComparison comparison in quotationComparisons.Comparisons)
            {
                // Maps resource id to the usage quantity found, or null when the estimated costs
                // hold no usage for it; Add throws if one comparison lists the same resource twice
                // and both lines mismatch.
                Dictionary<Guid, decimal?> mismatchedResourceInformation = new Dictionary<Guid, decimal?>();
                foreach (IQuotationResource quotationResource in comparison.Resources)
                {
                    if (resourcesById.ContainsKey(quotationResource.ResourceId))
                    {
                        decimal? usageQuantity = null;
                        if (resourceUsage.ResourceQuantities.TryGetValue(quotationResource.ResourceId, out decimal quantityValue))
                        {
                            usageQuantity = quantityValue;
                        }

                        // A resource with no usage entry is compared as zero, so quoting 0 for an
                        // unused resource matches, while quoting 5 is a mismatch stored with a
                        // null usage.
                        if (quotationResource.QuotedQuantity != usageQuantity.GetValueOrDefault(0.0m))
                        {
                            mismatchedResourceInformation.Add(quotationResource.ResourceId, usageQuantity);
                        }
                    }
                }

                if (!mismatchedResourceInformation.None())
                {
                    // Each mismatch becomes one newline-separated line of the message text; e.g.
                    // usage 12.5 and quoted 10 give "Name (Usage of 12.500, Quoted Quantity of
                    // 10.000)", with a null usage or quantity printed as 0.000.
                    string mismatchList = string.Join("\n", mismatchedResourceInformation.Select(usages =>
                    {
                        // The quote resource is found again to read its quoted quantity;
                        // SingleOrDefault throws if the comparison holds this resource id more
                        // than once.
                        IQuotationResource quotedResource = comparison.Resources.SingleOrDefault(resource => resource.ResourceId == usages.Key);
                        if (quotedResource == null)
                        {
                            throw new QuotationComparisonQuoteResourceNotFoundException(usages.Key);
                        }

                        // The indexer cannot miss here, because ids were recorded only after
                        // passing the ContainsKey check on resourcesById.
                        IUpdatableResource resource = resourcesById[quotedResource.ResourceId];
                        return $"{resource.Name} (Usage of {usages.Value.GetValueOrDefault(0.0m):F3}, Quoted Quantity of {quotedResource.QuotedQuantity.GetValueOrDefault(0.0m):F3})";
                    }));

                    // One message per comparison, carrying the comparison's name and id so it can
                    // be tied back to that comparison.
                    projectMessages.Add(new QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantitiesProjectMessage(comparison.Name, mismatchList, comparison.Id));
                }
            }

            // Writing is deferred to the unit of work. The callback is registered even when
            // nothing mismatched, so earlier mismatch messages for the project are cleared. It
            // appends to the same projectMessages list captured here.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // Old mismatch messages are filtered out so only the ones just computed remain,
                // while every other message from this source is carried over, because the replace
                // call overwrites the whole source.
                List<ProjectMessage> previousMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(projectId, ProjectMessageSource.QuotationComparison)
                                                                                          .Where(pm => pm.GetType() != typeof(QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantitiesProjectMessage)).ToList();
                projectMessages.AddRange(previousMessages);
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.QuotationComparison, projectMessages.ToArray());
            });
        }
    }
}
