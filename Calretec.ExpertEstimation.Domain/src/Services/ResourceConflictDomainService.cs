/*
 * Works out which incoming clipboard resources clash by name with resources already in a project's
 * schedule, and describes each clash as two matching lists of differing fields. The public
 * DetermineConflicts loads the schedule, calculation templates, category folders and carbon
 * profiles once. For each incoming resource whose name matches an existing one, it calls the
 * private overload, which fills two StringBuilders through BuildComparisonString and wraps them in
 * a ResourceConflictDto. Group resources are compared through a shared cost estimate comparer that
 * also sees the conflicts found so far, so processing order matters.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Sync.Comparers;

namespace Calretec.ExpertEstimation.Domain.Services
{
    /// <summary>
    /// Holds the repositories it reads from and one comparer; the comparer is the only field whose
    /// state changes between calls.
    /// </summary>
    public class ResourceConflictDomainService : DomainService, IResourceConflictDomainService
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceCalculationTemplatesRepository _templatesRepository;
        private readonly ICarbonProfileRepository _carbonProfileRepository;

        /// <summary>
        /// Single comparer reused for every group comparison made by this service instance; its
        /// parser accumulates difference text, which is why BuildComparisonString clears it before
        /// each use.
        /// </summary>
        private readonly CostEstimateComparer _comparer;

        public ResourceConflictDomainService(IResourceScheduleRepository resourceScheduleRepository,
            IResourceCalculationTemplatesRepository templatesRepository,
            ICarbonProfileRepository carbonProfileRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _templatesRepository = templatesRepository;
            _carbonProfileRepository = carbonProfileRepository;

            // The comparer is built here around a new Logic instance rather than injected, so each
            // service instance owns its own comparer state.
            var logic = new Logic();
            this._comparer = new CostEstimateComparer(logic);
        }

        public ResourceConflictDto[] DetermineConflicts(Guid projectId, ICollection<ResourceClipboardModel> newResources)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            // Existing resources keyed by name; incoming resources are matched to them by name
            // only, so an incoming name with no match produces no conflict entry at all.
            var existingResources = resourceSchedule.ItemsById.Values.ToDictionaryWithCapacity(resource => resource.Name);
            var templates = _templatesRepository.GetForRead(projectId);
            // Maps template id to template name so an existing base resource's template can be
            // compared by name with the clipboard's TemplateName.
            var templateLookup = templates.Items.ToDictionaryWithCapacity(i => i.Id, i => i.Name);

            var folderLookups = resourceSchedule.CategoryFolders.ToDictionaryWithCapacity(f => f.Id);
            var carbonProfiles = _carbonProfileRepository.GetForRead(projectId);

            // OrderBy on a bool sorts false before true and is stable, so non-group resources are
            // analysed before groups, each kept in input order; when a group's cost estimate is
            // compared, conflicts for the resources ordered before it are already in
            // analysedResources.
            var orderedByParent = newResources.OrderBy(r => r.ResourceType == ResourceType.Group);

            //output list to return
            var analysedResources = new Dictionary<Guid, ResourceConflictDto>();

            foreach (var r in orderedByParent)
            {
                if (existingResources.TryGetValue(r.Name, out var existing))
                {
                    // The project's resources, the whole clipboard list and the conflicts recorded
                    // so far are passed through so they can reach the cost estimate comparer for
                    // group resources.
                    var conflict = DetermineConflicts(
                        r,
                        existing,
                        templateLookup,
                        folderLookups,
                        resourceSchedule.ItemsById.Values,
                        newResources,
                        analysedResources,
                        carbonProfiles.ItemsById
                    );
                    // Dictionary.Add throws on a repeated key, so incoming resources must have
                    // distinct ids; the result holds one entry per matched incoming id.
                    analysedResources.Add(r.Id, conflict);
                }
            }

            // Gives an empty array when no incoming name matches an existing resource.
            return analysedResources.Values.ToArray();
        }

        /// <summary>
        /// Builds one conflict record for a single name match: both difference texts come from
        /// BuildComparisonString, while IsLockedByQuote depends only on the existing resource.
        /// </summary>
        private ResourceConflictDto DetermineConflicts(
            ResourceClipboardModel newResource,
            IResource existing,
            Dictionary<Guid, string> templateLookup,
            IDictionary<Guid, IUpdatableResourceFolder> folderLookups,
            IEnumerable<IUpdatableResource> projectResources,
            IEnumerable<ResourceClipboardModel> resourceClipboards,
            IDictionary<Guid, ResourceConflictDto> analysedResources,
            IDictionary<Guid, ICarbonProfile> carbonProfilesById
        )
        {
            var resourceType = newResource.ResourceType;
            var newComparison = new StringBuilder();
            var existingComparison = new StringBuilder();
            BuildComparisonString(
                newResource,
                existing,
                resourceType,
                newComparison,
                existingComparison,
                templateLookup,
                folderLookups,
                projectResources,
                resourceClipboards,
                analysedResources,
                carbonProfilesById
            );

            return new ResourceConflictDto
            {
                ExistingResourceId = existing.Id,
                ResourceName = newResource.Name,
                NewResourceDifferences = newComparison.ToString(),
                ExistingResourceDifferences = existingComparison.ToString(),
                IsLockedByQuote = IsBaseResourceWithQuotedRate(existing)
            };
        }

        /// <summary>
        /// Appends one labelled line per differing field to each builder in a fixed order, with the
        /// new value going to newComparison and the existing value to existingComparison at the
        /// same position, so the two texts line up side by side.
        /// </summary>
        private void BuildComparisonString(
            ResourceClipboardModel newResource,
            IResource existing,
            ResourceType resourceType,
            StringBuilder newComparison,
            StringBuilder existingComparison,
            Dictionary<Guid, string> templateLookup,
            IDictionary<Guid, IUpdatableResourceFolder> folderLookups,
            IEnumerable<IUpdatableResource> projectResources,
            IEnumerable<ResourceClipboardModel> resourceClipboards,
            IDictionary<Guid, ResourceConflictDto> analysedResources,
            IDictionary<Guid, ICarbonProfile> carbonProfilesById)
        {
            var baseResource = existing as IBaseResource;
            var isExistingGroupResource = existing is IGroupResource;
            // A kind mismatch (group versus base) is reported alone and the method returns early,
            // so no other field is compared and the "No differences" fallback is never reached.
            if (newResource.IsGroupResource != isExistingGroupResource)
            {
                newComparison.Append("Resource Type: ").AppendLine(newResource.IsGroupResource ? "Group Resource" : "Base Resource");
                existingComparison.Append("Resource Type: ").AppendLine(isExistingGroupResource ? "Group Resource" : "Base Resource");
                return;
            }

            if (newResource.IsGroupResource & isExistingGroupResource)
            {
                var newCostEstimate = newResource.CostEstimate;
                // Both flags are true in this branch, so the cast to IGroupResource succeeds.
                var oldCostEstimate = ((IGroupResource) existing).CostEstimate;
                // Clears the shared comparer's earlier results so its difference text covers only
                // this pair of estimates.
                _comparer.ClearDifferences();
                if (!_comparer.IsEquivalent(oldCostEstimate, newCostEstimate, projectResources, resourceClipboards, analysedResources))
                {
                    // IsEquivalent receives the old estimate first and the new one second, so
                    // SecondItemDifferences belongs to the incoming resource and
                    // FirstItemDifferences to the existing one.
                    newComparison.AppendLine(_comparer.Parser.SecondItemDifferences.ToString());
                    existingComparison.AppendLine(_comparer.Parser.FirstItemDifferences.ToString());
                }
            }

            // Text fields use current-culture, case-insensitive equality, so "Concrete" and
            // "CONCRETE" produce no line.
            if (!StringComparer.CurrentCultureIgnoreCase.Equals(newResource.Name, existing.Name))
            {
                newComparison.Append("Name: ").AppendLine(newResource.Name);
                existingComparison.Append("Name: ").AppendLine(existing.Name);
            }

            if (!StringComparer.CurrentCultureIgnoreCase.Equals(newResource.Description, existing.Description))
            {
                // Line breaks become spaces and the text is limited to 100 characters, so a long
                // description stays on one entry line.
                newComparison.Append("Description: ").AppendLine(newResource.Description.ReplaceCarriageReturn(" ").LimitWithElipsis(100));
                existingComparison.Append("Description: ").AppendLine(existing.Description.ReplaceCarriageReturn(" ").LimitWithElipsis(100));
            }

            if (!StringComparer.CurrentCultureIgnoreCase.Equals(newResource.Code, existing.Code))
            {
                newComparison.Append("Code: ").AppendLine(newResource.Code);
                existingComparison.Append("Code: ").AppendLine(existing.Code);
            }

            if (!StringComparer.CurrentCultureIgnoreCase.Equals(newResource.AutomaticFormula, existing.AutomaticFormula))
            {
                newComparison.Append("Automatic Formula: ").AppendLine(newResource.AutomaticFormula.LimitWithElipsis(100));
                existingComparison.Append("Automatic Formula: ").AppendLine(existing.AutomaticFormula.LimitWithElipsis(100));
            }

            // The existing resource's folder id is turned into a backslash-joined path so it can
            // be compared as text with the clipboard's FolderPath.
            var existingCategory = GetFolderPath(existing.FolderId, folderLookups);

            if (!StringComparer.CurrentCultureIgnoreCase.Equals(newResource.FolderPath, existingCategory))
            {
                newComparison.Append("Type\\Category: ").AppendLine(newResource.FolderPath);
                existingComparison.Append("Type\\Category: ").AppendLine(existingCategory);
            }

            if (newResource.State != existing.State)
            {
                newComparison.Append("State: ").AppendLine(newResource.State.ToDescription());
                existingComparison.Append("State: ").AppendLine(existing.State.ToDescription());
            }

            if (!StringComparer.CurrentCultureIgnoreCase.Equals(newResource.Unit, existing.Unit))
            {
                newComparison.Append("Unit: ").AppendLine(newResource.Unit);
                existingComparison.Append("Unit: ").AppendLine(existing.Unit);
            }

            // Currency, rates, factor, template, supplier, tax and carbon fields are compared only
            // when the existing resource is a base resource; for an existing group resource every
            // one of these blocks is skipped.
            if (baseResource != null)
            {
                if (!StringComparer.CurrentCultureIgnoreCase.Equals(newResource.CurrencyCode, baseResource.CurrencyCode))
                {
                    newComparison.Append("Currency: ").AppendLine(newResource.CurrencyCode);
                    existingComparison.Append("Currency: ").AppendLine(baseResource.CurrencyCode);
                }
            }

            if (baseResource != null)
            {
                if (newResource.BaseRate != baseResource.BaseRate)
                {
                    newComparison.Append("Base Rate: ").AppendLine(newResource.BaseRate.ToString());
                    existingComparison.Append("Base Rate: ").AppendLine(baseResource.BaseRate.ToString());
                }
            }

            if (baseResource != null)
            {
                if (newResource.SellRate != baseResource.SellRate)
                {
                    newComparison.Append("Sell Rate: ").AppendLine(newResource.SellRate.ToString());
                    existingComparison.Append("Sell Rate: ").AppendLine(baseResource.SellRate.ToString());
                }
            }

            if (baseResource != null)
            {
                if (newResource.RateAdjustment != baseResource.RateAdjustment)
                {
                    newComparison.Append("Rate Adjustment: ").AppendLine(newResource.RateAdjustment.ToString());
                    existingComparison.Append("Rate Adjustment: ").AppendLine(baseResource.RateAdjustment.ToString());
                }
            }

            if (baseResource != null)
            {
                if (newResource.AppliedFactor != baseResource.AppliedFactor)
                {
                    newComparison.Append("Applied Factor: ").AppendLine(newResource.AppliedFactor.ToString());
                    existingComparison.Append("Applied Factor: ").AppendLine(baseResource.AppliedFactor.ToString());
                }
            }

            if (baseResource != null)
            {
                var newTemplateName = newResource.TemplateName;
                // A null template id, or one absent from the lookup, compares as an empty name.
                var existingTemplateName = baseResource.ResourceTemplateId != null &&
                                            templateLookup.ContainsKey(baseResource.ResourceTemplateId.Value)
                    ? templateLookup[baseResource.ResourceTemplateId.Value]
                    : string.Empty;
                if (!StringComparer.CurrentCultureIgnoreCase.Equals(newTemplateName, existingTemplateName))
                {
                    newComparison.Append("Resource Calculation: ").AppendLine(newTemplateName);
                    existingComparison.Append("Resource Calculation: ").AppendLine(existingTemplateName);
                }
            }

            if (baseResource != null)
            {
                if (!StringComparer.CurrentCultureIgnoreCase.Equals(newResource.Supplier, baseResource.Supplier))
                {
                    newComparison.Append("Supplier: ").AppendLine(newResource.Supplier);
                    existingComparison.Append("Supplier: ").AppendLine(baseResource.Supplier);
                }
            }

            if (baseResource != null)
            {
                if (newResource.TaxImpost != baseResource.TaxImpost)
                {
                    newComparison.Append("Tax Impost: ").AppendLine(newResource.TaxImpost.ToString());
                    existingComparison.Append("Tax Impost: ").AppendLine(baseResource.TaxImpost.ToString());
                }
            }

            // Each allocation difference's Parameter text is written as the label, with no
            // separator added here, followed by the new or the existing value.
            if (baseResource != null && !CarbonProfileAllocationComparer.AreAllocationsEqual(newResource, baseResource, carbonProfilesById, out var differences))
            {
                foreach (var difference in differences)
                {
                    newComparison.Append(difference.Parameter).AppendLine(difference.New);
                    existingComparison.Append(difference.Parameter).AppendLine(difference.Existing);
                }
            }

            // Only newComparison is checked, because every block above appends to both builders
            // together, so an empty one means no field differed.
            if (newComparison.Length == 0)
            {
                newComparison.AppendLine("No differences");
                existingComparison.AppendLine("No differences");
            }
        }

        /// <summary>
        /// Group resources, and anything else that is not a base resource, are never reported as
        /// locked.
        /// </summary>
        private bool IsBaseResourceWithQuotedRate(IResource resource)
        {
            return (resource as IBaseResource)?.IsQuotedRate ?? false;
        }

        /// <summary>
        /// Walks up ParentId links recursively and joins names with backslashes, root first: a
        /// folder "Steel" whose parent is the root folder "Materials" yields "Materials\Steel". An
        /// unknown id gives an empty string, so a folder whose parent is missing from the lookup
        /// yields a leading backslash, as in "\Steel".
        /// </summary>
        private string GetFolderPath(Guid folderId, IDictionary<Guid, IUpdatableResourceFolder> folderLookups)
        {
            if (!folderLookups.ContainsKey(folderId))
            {
                return string.Empty;
            }

            var fol = folderLookups[folderId];
            // Guid.Empty marks a root folder, which ends the recursion.
            if (fol.ParentId != Guid.Empty)
            {
                return $"{GetFolderPath(fol.ParentId, folderLookups)}\\{fol.Name}";
            }

            return fol.Name;
        }
    }
}
