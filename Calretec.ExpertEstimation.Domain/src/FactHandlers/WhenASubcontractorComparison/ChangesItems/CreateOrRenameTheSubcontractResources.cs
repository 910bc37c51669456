/*
 * Keeps the project's subcontract resources in step with a subcontractor comparison's items. It
 * reads the comparisons, loads the resource schedule for writing and indexes its resources by
 * name, then walks the comparison's items. Names that already exist are left alone. An item whose
 * original version had a resource name renames that resource, and any other named item gets a new
 * subcontract resource under the subcontract base folder. New resources enter the name index as
 * they are made, and one ResourcesCreated fact lists them all at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.ChangesItems
{
    public class CreateOrRenameTheSubcontractResources : EventHandlerBase, IHandle<SubcontractorComparisonItemsChanged>, IHandleFacts
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IProjectSourceQueryDomainService _projectSourceQueryDomainService;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

        public CreateOrRenameTheSubcontractResources(IUnitOfWork unitOfWork,
            IResourceScheduleRepository resourceScheduleRepository,
            IProjectSourceQueryDomainService projectSourceQueryDomainService,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            ISubcontractorComparisonRepository subcontractorComparisonRepository)
            : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _projectSourceQueryDomainService = projectSourceQueryDomainService;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
        }

        public void Handle(SubcontractorComparisonItemsChanged fact)
        {
            var comparisons = _subcontractorComparisonRepository.GetForRead(fact.ProjectId);

            var subcontractorComparison = comparisons.Comparisons.FirstOrDefault(c => c.Id == fact.SubcontractorComparisonId);
            // A missing comparison id is treated as an error rather than as nothing to do.
            if (subcontractorComparison == null)
                throw new ExpertEstimationException("Comparison Not Found [Id: {0}]".FormatWith(fact.SubcontractorComparisonId));

            // With no items there is nothing to create or rename, so the resource schedule is not
            // even loaded.
            if (!subcontractorComparison.Items.Any()) return;

            // Original items are keyed by cost schedule item id, so each current item can find its
            // version before the change; two originals with the same id make ToDictionary throw.
            var originalItemByCostScheduleId = fact.OriginalItems.ToDictionary(i => i.CostScheduleItemId);
            var aggregate = _resourceScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            // Resource names must be unique across the schedule, since ToDictionary throws on a
            // duplicate key.
            var resourcesByName = aggregate.Resources.ToDictionary(r => r.Name);

            var parentFolderId = aggregate.GetBaseFolderId(ResourceType.Subcontract);
            var createdResources = new List<IResource>();
            var projectSourceDto = _projectSourceQueryDomainService.GetProjectSource(fact.ProjectId);

            foreach (var item in subcontractorComparison.Items)
            {
                if (item.ResourceName.IsNullOrWhiteSpace()) continue;
                // An item whose name already belongs to a resource needs nothing; this also covers
                // names created earlier in this loop.
                if (resourcesByName.ContainsKey(item.ResourceName))
                {
                    continue;
                }

                // In the rename case, the same cost schedule item previously had a non-blank
                // resource name, so that resource takes the new name. For example, an item that
                // was Concrete Sub and is now Concrete Works renames the Concrete Sub resource
                // instead of creating a new one.
                if (originalItemByCostScheduleId.ContainsKey(item.CostScheduleItemId)
                    && !originalItemByCostScheduleId[item.CostScheduleItemId].ResourceName.IsNullOrWhiteSpace())
                {
                    var oldItem = originalItemByCostScheduleId[item.CostScheduleItemId];
                    var oldResource = resourcesByName[oldItem.ResourceName];
                    aggregate.RenameResource(fact.ProjectId, oldResource, item.ResourceName);
                    continue;
                }

                // This is reached only when a new resource is needed, and the base currency is
                // read again for each such item.
                var baseCurrency = _projectPropertiesDomainService.GetCurrencyProperties(fact.ProjectId).ProjectBaseCurrency;

                var resource = aggregate.AddBaseResource(item.ResourceName, ResourceType.Subcontract, parentFolderId, baseCurrency, projectSourceDto);

                // The result of AddBaseResource is cast to IResource for the fact here and to
                // IUpdatableResource for the name index below.
                createdResources.Add((IResource)resource);
                // Indexing the new name makes a later item with the same name hit the ContainsKey
                // check above, so two items named Formwork create only one resource.
                resourcesByName.Add(resource.Name, (IUpdatableResource)resource);
            }

            if (createdResources.Any())
            {
                // One fact covers all created resources, and it is raised only if at least one was
                // made.
                DomainFacts.Raise(new ResourcesCreated(fact.ProjectId, createdResources.ToArray()));
            }
        }
    }
}
