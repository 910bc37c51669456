/*
 * Builds the template paste requests for pasted resources from the conflict-resolution decisions.
 * Non-conflicting templates named by a pasted resource request are added unchanged. Conflicting
 * templates from the dependency tree and from the flat conflicted set are merged into one decision
 * per template name, with a null decision replaced by the default. Templates resolved as
 * KeepBothItems get a unique new name, which is also applied to each resource collected for them
 * and to any template-globals conflict entry. Templates resolved as None are not pasted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy;

public class TemplatesPasteData : IProcessResourcePasteData
{
    private readonly IResourceCalculationTemplatesProvider _templatesProvider;

    public TemplatesPasteData(IResourceCalculationTemplatesProvider templatesProvider)
    {
        _templatesProvider = templatesProvider;
    }

    public int ProcessOrder => 2;

    public void Process(ResourceConflictResults results, ResourceScheduleClipboardModel model, ConflictResolutionDecisions decisions)
    {
        if (results is null)
        {
            throw new ArgumentNullException(nameof(results));
        }

        if (model is null)
        {
            throw new ArgumentNullException(nameof(model));
        }

        if (decisions is null)
        {
            throw new ArgumentNullException(nameof(decisions));
        }

        ProcessResourceData(results, model.ResourceScheduleDetails, decisions);
    }

    protected void ProcessResourceData(ResourceConflictResults results, ResourceScheduleDetailsClipboardModel resourceScheduleDetailsClipboardModel, ConflictResolutionDecisions decisions)
    {
        if (results is null)
        {
            throw new ArgumentNullException(nameof(results));
        }

        if (resourceScheduleDetailsClipboardModel is null)
        {
            throw new ArgumentNullException(nameof(resourceScheduleDetailsClipboardModel));
        }

        if (decisions is null)
        {
            throw new ArgumentNullException(nameof(decisions));
        }

        // Starts from the project's template names; every name added later is appended, so later
        // unique names avoid it too.
        var allTemplateNames = _templatesProvider.GetTemplates().Select(i => i.Name).ToList();
        // This query is deferred and runs again on each Contains call below.
        var templatesToPaste = results.Resources.Select(i => i.Resource.TemplateName);

        decisions.NonConflictingTemplates.ForEach(template =>
        {
            if (!templatesToPaste.Contains(template.Value.Name))
            {
                return;
            }

            allTemplateNames.Add(template.Value.Name);

            results.Templates.Add(new ResourceTemplatePasteRequest
            {
                OriginalName = template.Key,
                ClipboardModel = template.Value,
            });
        });

        // Holds one entry per template name. ConflictedTemplates is written after the tree, so it
        // overrides a tree entry with the same name.
        var templateDecisions = new Dictionary<string, ItemParameters<ResourceTemplateConflictDto, TemplateResolutionDecision>>();
        decisions.DependencyTree
            .SelectMany(i => i.Value.Templates)
            .Select(i => new { TemplateName = i.Key.ResourceTemplateName, Dto = i.Key, Decision = i.Value })
            .ForEach(i => templateDecisions[i.TemplateName] = new ItemParameters<ResourceTemplateConflictDto, TemplateResolutionDecision>
            {
                Dto = i.Dto, Resolution = i.Decision ?? decisions.DefaultTemplateDecision
            });

        decisions.ConflictedTemplates.ForEach(i => templateDecisions[i.Key.ResourceTemplateName] = new ItemParameters<ResourceTemplateConflictDto, TemplateResolutionDecision>
        {
            Dto = i.Key, Resolution = i.Value ?? decisions.DefaultTemplateDecision
        });

        var resourceByTemplateNamesRequiringRenaming = new Dictionary<string, List<ResourceClipboardModel>>();
        // For tree conflicts, the resource that holds the conflict is collected directly under the
        // template name.
        decisions.DependencyTree.ForEach(kvp => kvp.Value.Templates.ForEach(template =>
        {
            string templateName = template.Key.ResourceTemplateName;
            // This indexer always finds the name, because every tree template was added to
            // templateDecisions above.
            if (templateDecisions[templateName].Resolution != TemplateResolutionDecision.KeepBothItems)
            {
                return;
            }

            if (!resourceByTemplateNamesRequiringRenaming.ContainsKey(templateName))
            {
                resourceByTemplateNamesRequiringRenaming[templateName] = new List<ResourceClipboardModel>();
            }

            resourceByTemplateNamesRequiringRenaming[templateName].Add(kvp.Key);
        }));

        decisions.ConflictedTemplates.ForEach(template =>
        {
            string templateName = template.Key.ResourceTemplateName;
            if (templateDecisions[templateName].Resolution != TemplateResolutionDecision.KeepBothItems)
            {
                return;
            }

            if (!resourceByTemplateNamesRequiringRenaming.ContainsKey(templateName))
            {
                resourceByTemplateNamesRequiringRenaming[templateName] = new List<ResourceClipboardModel>();
            }

            // For flat conflicts, the resources are found by matching TemplateName across all
            // clipboard resources.
            var resources = resourceScheduleDetailsClipboardModel.Resources.Where(i => i.TemplateName == templateName).ToArray();
            resourceByTemplateNamesRequiringRenaming[templateName].AddRange(resources);
        });

        // ToDictionary throws if the clipboard holds two templates with the same name.
        var templateClipboardModelByName = resourceScheduleDetailsClipboardModel.Templates.ToDictionary(i => i.Name);
        templateDecisions.ForEach(decision =>
        {
            // A None resolution sends no request, and the resources keep their template name.
            if (decision.Value.Resolution == TemplateResolutionDecision.None)
            {
                return;
            }

            // Any resolution other than None and KeepBothItems keeps the original name.
            string newName = decision.Key;

            // Example: if template T is resolved KeepBothItems, a name not in allTemplateNames is
            // derived. The resources collected for T take that name, any ConflictedTemplateGlobals
            // entry moves from key T to the new key, and the name is reserved for later
            // iterations.
            if (resourceByTemplateNamesRequiringRenaming.ContainsKey(decision.Key))
            {
                newName = decision.Key.ToUniqueString(allTemplateNames);
                resourceByTemplateNamesRequiringRenaming[decision.Key]
                    .ForEach(resourceClipboardModel => resourceClipboardModel.TemplateName = newName);

                if (decisions.ConflictedTemplateGlobals.TryGetValue(decision.Key, out var globalTemplateConflicts))
                {
                    decisions.ConflictedTemplateGlobals[newName] = globalTemplateConflicts;
                    decisions.ConflictedTemplateGlobals.Remove(decision.Key);
                }

                allTemplateNames.Add(newName);
            }

            // The clipboard template object is renamed in place and sent with its name from before
            // the rename as OriginalName.
            var templateToAdd = templateClipboardModelByName[decision.Key];
            templateToAdd.Name = newName;

            results.Templates.Add(new ResourceTemplatePasteRequest
            {
                ClipboardModel = templateToAdd,
                OriginalName = decision.Key,
            });
        });
    }

    /// <summary>
    /// generic key value pair
    /// </summary>
    /// <typeparam name="TDto">a data transferable type</typeparam>
    /// <typeparam name="TResolution">the resolution decision type</typeparam>
    private class ItemParameters<TDto, TResolution>
    {
        /// <summary>
        /// gets or sets the data transferable
        /// </summary>
        public TDto Dto { get; set; }

        /// <summary>
        /// gets or sets the resolution decision
        /// </summary>
        public TResolution Resolution { get; set; }
    }
}
