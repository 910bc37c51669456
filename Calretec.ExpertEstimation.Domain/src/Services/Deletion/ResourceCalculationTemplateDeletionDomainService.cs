/*
 * Deletes resource calculation templates from a project, keeping any template that a domain check
 * finds is still referenced. The check runs first and marks the referenced templates, and its
 * reasons are returned as the rejections. The remaining IDs go to a writable repository bound to
 * the unit of work. Each deleted template is turned into a re-insert model so the caller can
 * restore it later.
 */
using Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class ResourceCalculationTemplateDeletionDomainService : DomainServiceThatWritesAggregates, IResourceCalculationTemplateDeletionDomainService
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
        private readonly IResourceCalculationTemplateReinsertDomainService _reinsertDomainService;

        public ResourceCalculationTemplateDeletionDomainService(
            Interfaces.IUnitOfWork unitOfWork,
            IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
            IResourceCalculationTemplateReinsertDomainService reinsertDomainService)
            : base(unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
            _reinsertDomainService = reinsertDomainService;
        }

        public RemoveResourceCalculationTemplatesResponse DeleteTemplates(Guid projectId, Guid[] templateIds)
        {
            var response = new RemoveResourceCalculationTemplatesResponse();

            var repo = _resourceCalculationTemplatesRepository.GetForWrite(projectId, UnitOfWork);

            // The check is built from every requested ID, and DomainChecks.Check fills in both the
            // rejection reasons and the set of referenced templates, so it must run before the
            // delete.
            var areBeingReferencedChecked = new AreBeingReferencedChecked(projectId, templateIds);
            DomainChecks.Check(areBeingReferencedChecked);

            response.ReasonsWhyDeleteWasRejected = areBeingReferencedChecked.CheckResults;

            // LINQ Except also drops duplicate IDs. For example, requesting {T1, T1, T2} with T2
            // referenced deletes only T1, once.
            var deletedTemplates = repo.DeleteTemplate(projectId, templateIds.Except(areBeingReferencedChecked.TemplateBeingReferenced).ToArray());

            response.ReInsertModels = deletedTemplates.Select(_reinsertDomainService.ToReinsertModel).ToList();

            return response;
        }
    }
}
