/*
 * Builds template rows from the paste's ConflictedTemplates and from the Templates of each
 * dependency-tree resource whose own or default decision is not IgnorePasted. Rows are keyed by
 * ResourceTemplateName. Each row is seeded with the first stored decision for that name, which may
 * be null, and shows differences generated from the existing and new template differences. Every
 * occurrence of a name adds a writer to the shared row, so one choice lands in each dictionary
 * holding that template. A null decision writes nothing, because Resolution.Apply returns early.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Resource calculation templates tab: one row per pasted template whose name the project
    /// already uses for a different template, keyed by the template's name.
    /// </summary>
    public abstract class TemplatesBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<TemplateResolutionDecision>, TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected TemplatesBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<TemplateResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.Templates.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            AddRows(Decision.ConflictedTemplates);
            foreach (var resource in Decision.DependencyTree.Values)
            {
                // A resource being ignored contributes no templates, since none of its templates
                // will be pasted.
                if ((resource.Resolution ?? Decision.DefaultResourceDecision) != ResourceResolutionDecision.IgnorePasted)
                {
                    AddRows(resource.Templates);
                }
            }
        }

        private void AddRows(Dictionary<ResourceTemplateConflictDto, TemplateResolutionDecision?> templates)
        {
            foreach (var template in templates)
            {
                var key = template.Key;
                // A template that appears both at top level and under a resource, with the same
                // name, shows as one row whose decision comes from the first one met.
                if (!Resolutions.TryGetValue(key.ResourceTemplateName, out var resolution))
                {
                    resolution = new Resolution<TemplateResolutionDecision>(template.Value, _eventBroker,
                        DifferenceGenerator.Get(key.ExistingTemplateDifferences, key.NewTemplateDifferences));
                    Resolutions[key.ResourceTemplateName] = resolution;
                }

                // Writing through the captured dictionary's indexer replaces the value under the
                // existing key without adding an entry.
                resolution.ApplyChanges.Add(x => templates[key] = x);
            }
        }
    }
}
