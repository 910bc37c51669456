/*
 * Models a quotation comparison: a named set of resources plus a quoter list, where each quoter
 * holds one line per resource. Adding or removing resources keeps every quoter's lines in step.
 * Removal deletes the matching line from each quoter. Addition first checks for duplicates, then
 * adds a line to each quoter, and the original-values quoter is seeded from the base resource's
 * rate, adjustment, supplier and state. Changes are announced through DomainFacts.Raise so other
 * code can react, and SetName and SetDescription raise nothing when the value is unchanged. New
 * comparisons come from CreateNewComparison, while the public constructor rebuilds an existing
 * one.
 */
namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
    using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
    using Calretec.ExpertEstimation.Domain.Facts.QuotationResources;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
    using Calretec.ExpertEstimation.Exceptions.Resources;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.ReInsert;
    using Calretec.ExpertEstimation.Utils;

    public class QuotationComparisonDomainModel : IQuotationComparisonDomainModel
    {
        /// <summary>
        /// Creates the comparison with a new random Id and a new quoter list; Description stays
        /// null and ResourceLockId keeps its default value.
        /// </summary>
        public static IQuotationComparisonDomainModel CreateNewComparison(string name) => new QuotationComparisonDomainModel(name);

        /// <summary>
        /// The comparison's resources; Resources exposes this same list, and the add and remove
        /// methods are the only code here that changes it.
        /// </summary>
        private readonly List<IQuotationComparisonResourceDomainModel> _resources = new List<IQuotationComparisonResourceDomainModel>();

        private QuotationComparisonDomainModel(string name)
        {
            Id = Guid.NewGuid();
            Name = name;
            QuoterList = QuotationComparisonQuoterListDomainModel.CreateNewQuoterList();
        }

        /// <summary>
        /// Rebuilds a comparison from stored values without raising any fact; resources must not be
        /// null, because List.AddRange throws on null.
        /// </summary>
        public QuotationComparisonDomainModel(
            Guid id,
            string name,
            string description,
            Guid resourceLockId,
            IQuotationComparisonQuoterListDomainModel quoterList,
            IEnumerable<IQuotationComparisonResourceDomainModel> resources)
        {
            Id = id;
            Name = name;
            Description = description;
            ResourceLockId = resourceLockId;
            QuoterList = quoterList;
            _resources.AddRange(resources);
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public IQuotationComparisonQuoterListDomainModel QuoterList { get; }
        public IEnumerable<IQuotationComparisonResourceDomainModel> Resources => _resources;
        public Guid ResourceLockId { get; }
        public Guid Id { get; }

        /// <summary>
        /// Uses ordinal string equality, so a change in case only still counts as a new name and
        /// raises the fact; projectId is only carried on the fact.
        /// </summary>
        public void SetName(Guid projectId, string name)
        {
            if (Name == name)
            {
                return;
            }

            Name = name;
            DomainFacts.Raise(new QuotationComparisonNameChanged(projectId, this));
        }

        public void SetDescription(Guid projectId, string description)
        {
            if (Description == description)
            {
                return;
            }

            Description = description;
            DomainFacts.Raise(new QuotationComparisonDescriptionChanged(projectId, this));
        }

        /// <summary>
        /// Clears the first quoter currently flagged as selected, then flags the quoter with
        /// quoterId. If quoterId is already the selected one, it is cleared and set again and the
        /// fact is still raised.
        /// </summary>
        public void ResetSelectedQuoter(Guid projectId, Guid quoterId)
        {
            QuoterList.Quoters.FirstOrDefault(quoter => quoter.SelectedQuote)?.SetAsNotSelectedQuote();

            IQuotationComparisonQuoterDomainModel newSelectedQuoter = 
                QuoterList.Quoters.FirstOrDefault(quoter => quoter.Id == quoterId);

            if (newSelectedQuoter == null)
            {
                throw new QuotationComparisonQuoterNotFoundException(quoterId, Name);
            }

            newSelectedQuoter.SetAsSelectedQuote();
            DomainFacts.Raise(new QuotationComparisonSelectedQuoterUpdated(projectId, Id, quoterId));
        }

        public QuotationComparisonResourceReinsertModel[] RemoveQuotationResources(
            Guid projectId,
            IEnumerable<IQuotationComparisonResourceDomainModel> resources)
        {
            // Intersect keeps only items already in this comparison, matched by the models'
            // equality, and returns each once. Resources passed in that are not part of the
            // comparison are ignored.
            IQuotationComparisonResourceDomainModel[] deletedResources = _resources.Intersect(resources).ToArray();

            _resources.RemoveRange(deletedResources);
            // Quoter lines are keyed by the comparison resource's Id, not by its ResourceId.
            RemoveResourcesFromExistingQuotes(projectId, deletedResources);

            // Raised even when nothing matched, in which case the fact carries an empty array.
            DomainFacts.Raise(new QuotationResourcesDeleted(projectId, Id, deletedResources));

            // Returns, for each removed resource, its Id, LineNumber, ResourceId and
            // QuotedQuantity.
            return deletedResources
                   .Select(
                       resource => new QuotationComparisonResourceReinsertModel(
                           resource.Id,
                           resource.LineNumber,
                           resource.ResourceId,
                           resource.QuotedQuantity))
                   .ToArray();
        }

        /// <summary>
        /// Makes one RemoveLine call for every quoter and resource pair; 3 quoters and 2 resources
        /// give 6 calls.
        /// </summary>
        private void RemoveResourcesFromExistingQuotes(Guid projectId, IQuotationComparisonResourceDomainModel[] resources)
        {
            foreach (IQuotationComparisonQuoterDomainModel quoter in QuoterList.Quoters)
            {
                foreach (IQuotationComparisonResourceDomainModel resource in resources)
                {
                    quoter.RemoveLine(projectId, resource.Id);
                }
            }
        }

        /// <summary>
        /// The first two checks look only at the incoming batch: ResourceIds A, A or LineNumbers 4,
        /// 4 are rejected at once. The next two checks run on the combined list and so catch
        /// clashes with entries already present. For example, existing ResourceIds {A, B} plus a
        /// batch {C, A} pass the batch check but fail the combined check, which reports A's name.
        /// </summary>
        public void AddQuotationResources(Guid projectId, IQuotationComparisonResourceDomainModel[] quotationResources, string projectBaseCurrency, Dictionary<Guid, IBaseResource> resources)
        {
            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(quotationResources, i => i.ResourceId, out HashSet<Guid> duplicateResourceIds))
            {
                throw new QuotationComparisonDuplicateResourceIdToBeAddedException(Name);
            }

            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(quotationResources, i => i.LineNumber, out HashSet<int> duplicateOrderNumbers))
            {
                throw new QuotationComparisonDuplicateOrderNumbersToBeAddedException(Name);
            }

            _resources.AddRange(quotationResources);

            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(_resources, i => i.ResourceId, out HashSet<Guid> duplicateChoiceResourceIds))
            {
                // Each duplicate id is turned into a display name through the resources
                // dictionary; ids with no entry map to null before WithoutNullElements.
                throw new QuotationComparisonResourcesWithIdsAlreadyExistingInComparisonException(Name, duplicateChoiceResourceIds.Select(id => 
                    resources.TryGetValue(id, out IBaseResource resource) ? resource.Name : null).WithoutNullElements().ToArray());
            }

            // Existing LineNumbers 1, 2 plus a batch with 2, 3 raise this exception carrying [2].
            if (DuplicateDetectionHelper.DetectDuplicatesInCollection(_resources, i => i.LineNumber, out HashSet<int> duplicateChoiceOrderNumbers))
            {
                throw new QuotationComparisonDuplicateOrderNumbersInComparisonException(Name, duplicateChoiceOrderNumbers.ToArray());
            }

            // Quoter lines are added only after all four duplicate checks have passed.
            PopulateQuotesWithNewResources(projectId, quotationResources, projectBaseCurrency, resources);

            DomainFacts.Raise(new QuotationResourcesCreated(projectId, Id, quotationResources.ToArray()));
        }

        /// <summary>
        /// Loops over quoters first and batch resources second, so each quoter gets one line per
        /// new resource, created in batch order.
        /// </summary>
        private void PopulateQuotesWithNewResources(Guid projectId, IQuotationComparisonResourceDomainModel[] quotationResources, string projectBaseCurrency, Dictionary<Guid, IBaseResource> resources)
        {
            foreach (IQuotationComparisonQuoterDomainModel quoter in QuoterList.Quoters)
            {
                foreach (IQuotationComparisonResourceDomainModel quotationResource in quotationResources)
                {
                    // The lookup happens per quoter. With no quoters, a missing resource is never
                    // detected. The exception names the missing ResourceId.
                    if (!resources.TryGetValue(quotationResource.ResourceId, out IBaseResource findResource))
                    {
                        throw new ResourceNotFoundException(quotationResource.ResourceId);
                    }

                    // Only the original-values quoter receives the base resource's rate,
                    // adjustment, supplier and state; every other quoter gets a line with just the
                    // resource id, the base currency and its own id.
                    if (quoter.IsOriginalValuesQuoter)
                    {
                        quoter.AddLineForOriginalValuesQuoter(
                            quotationResource.Id,
                            projectBaseCurrency,
                            quoter.Id,
                            findResource.BaseRate,
                            findResource.RateAdjustment,
                            findResource.Supplier,
                            findResource.State);
                    }
                    else
                    {
                        quoter.AddLine(quotationResource.Id, projectBaseCurrency, quoter.Id);
                    }
                }

                // Raised once per quoter after all of that quoter's lines are added, so N quoters
                // produce N facts.
                DomainFacts.Raise(new QuotationComparisonQuoterLinesUpdated(projectId, this, quoter));
            }
        }
    }
}
