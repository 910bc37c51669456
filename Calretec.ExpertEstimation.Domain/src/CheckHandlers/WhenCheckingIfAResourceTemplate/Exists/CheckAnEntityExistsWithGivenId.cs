/*
 * Sets a template-existence check's Exists flag by looking for the given id among the project's
 * resource calculation templates.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAResourceTemplate.Exists
{
    public class CheckAnEntityExistsWithGivenId
        : CheckHandlerBase
        , ICarryOutChecks<TemplateIdExistsCheck>
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;

        public CheckAnEntityExistsWithGivenId(
            IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository
        )
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
        }

        public void Check(TemplateIdExistsCheck check)
        {
            var templates = _resourceCalculationTemplatesRepository.GetForRead(check.ProjectId);

            // The flag is overwritten rather than combined, so it ends false when the project has
            // no templates or none matches. Any stops at the first match.
            check.Exists = templates.Items.Any(t => t.Id == check.TemplateId);
        }
    }
}
