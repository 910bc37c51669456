/*
 * Finds which resource templates being pasted clash with existing templates and files each clash
 * under the resource that uses it. ProcessConflicts checks its arguments and passes the schedule
 * details to Process. Process sends all pasted templates in one query and then walks the pasted
 * resources. A conflict goes into the resource's own decision when the resource is in the
 * dependency tree, and otherwise into the result's top-level ConflictedTemplates.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ConflictExtractionStrategy
{
    public class Templates : IResourceConflictExtractor
    {
        private readonly IResourceQueryService _resourceQueryService;

        public Templates(IResourceQueryService resourceQueryService)
        {
            _resourceQueryService = resourceQueryService;
        }

        public int ProcessOrder => 1;

        public bool ApplicableToSameProjectPastes => false;

        public void ProcessConflicts(ResourceScheduleClipboardModel models, ResourceConflictResolutionDecisions result)
        {
            if (models == null)
            {
                throw new ArgumentNullException(nameof(models));
            }

            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            Process(models.ResourceScheduleDetails, result);
        }

        protected void Process(ResourceScheduleDetailsClipboardModel clipboardModel, ConflictResolutionDecisions result)
        {
            var resourceTemplateConflict = _resourceQueryService.GetResourceTemplateConflicts(new GetResourceTemplateConflictsRequest
            {
                ResourceTemplateClipboardModels = clipboardModel.Templates
            });

            // Names are matched exactly with the default comparer, unlike the case-insensitive
            // take-off set matching; duplicate names in the reply make ToDictionary throw.
            var templateConflictLookup = resourceTemplateConflict.ResourceTemplateConflicts.ToDictionary(i => i.ResourceTemplateName);

            var allTemplatesPasted = clipboardModel.Templates.ToDictionary(i => i.Name);

            clipboardModel.Resources.ForEach(resource =>
            {
                var templateName = resource.TemplateName;
                // Resources without a template add nothing to the result.
                if (string.IsNullOrWhiteSpace(templateName))
                {
                    return;
                }

                if (!templateConflictLookup.TryGetValue(templateName, out var templateConflict))
                {
                    // A template name that has no conflict and no pasted template of that name is
                    // dropped without a record.
                    if (allTemplatesPasted.TryGetValue(templateName, out var template))
                    {
                        result.NonConflictingTemplates[templateName] = template;
                    }

                    return;
                }


                if (result.DependencyTree.TryGetValue(resource, out var resourceDecisions))
                {
                    // The conflict object itself is the key, so a template shared by several
                    // resources that map to the same decision appears once.
                    resourceDecisions.Templates[templateConflict] = null;
                }
                else
                {
                    // All resources absent from the tree share this one dictionary, so a template
                    // used by several of them appears once.
                    result.ConflictedTemplates[templateConflict] = null;
                }
            });
        }
    }
}
