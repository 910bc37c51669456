/*
 * Builds the resource paste requests and the map from clipboard resources to existing project
 * resources, using the user's conflict decisions. Non-conflicting resources are queued with
 * Rename. Each dependency-tree resource not resolved as IgnorePasted is then queued with Overwrite
 * or Rename, depending on its decision and quote lock. Finally, those resolved as KeepProjectItem
 * are mapped to the existing resource's id. A single warning alert is shown if any queued conflict
 * ends up as Rename while the default decision is KeepPasted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Configuration;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy
{
    [RegisterTransient]
    [AutofacExplicit]
    public class ResourcePasteData : IProcessResourcePasteData, IHaveAProcessOrder
    {
        /// <summary>
        /// Lower than TakeOffSetPasteData (4) and QuestionDefineData (6), which both read the
        /// results.Resources list filled here.
        /// </summary>
        public int ProcessOrder => 1;

        public void Process(ResourceConflictResults results, ResourceScheduleClipboardModel model, ConflictResolutionDecisions decisions)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (model == null) throw new ArgumentNullException(nameof(model));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));
            ProcessResourceData(results, decisions);
        }

        protected void ProcessResourceData(ResourceConflictResults results, ConflictResolutionDecisions decisions)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));

            // just add them all from the non conflicting resource list
            decisions.NonConflictingResources.ForEach(resource =>
            {
                // resource.Value is the clipboard resource; with no conflict it is always queued
                // with Rename.
                results.Resources.Add(new ResourcePasteRequestDto
                {
                    Resource = resource.Value,
                    NameConflictResolution = ResourceNameConflictResolution.Rename
                });
            });
            // Captured by the lambda below so the warning is raised at most once, however many
            // resources match.
            var raiseFlag = false;
            // handle the conflicts.
            AdjustableResources(decisions).ForEach(kvp =>
            {
                // Rename comes from either a quote lock or a per-resource decision other than
                // KeepPasted; with the default set to KeepPasted, either case sets the flag.
                if (GetResourceResolution(kvp.Value, decisions.DefaultResourceDecision) == ResourceNameConflictResolution.Rename &&
                    decisions.DefaultResourceDecision == ResourceResolutionDecision.KeepPasted) {
                    raiseFlag = true;
                }
                // Example: Resolution null, default KeepPasted and not locked gives Overwrite; the
                // same resource locked by a quote gives Rename.
                results.Resources.Add(new ResourcePasteRequestDto
                {
                    Resource = kvp.Key,
                    NameConflictResolution = GetResourceResolution(kvp.Value, decisions.DefaultResourceDecision)
                });
            });
            if (raiseFlag) {
                Alert.OfWarning("Resource Paste", "Some resources were being quoted via a Quotation Comparison and could not be updated, Keep Both was selected for these resources.");
            }
            // mapping any items to the project resources as needed.
            AdjustableResources(decisions)
                .Where(i => (i.Value.Resolution ?? decisions.DefaultResourceDecision) == ResourceResolutionDecision.KeepProjectItem)
                .ForEach(kvp =>
                {
                    // Resources resolved as KeepProjectItem were also queued above with Rename;
                    // here they are additionally linked to the existing resource's id.
                    results.UsedProjectResources.Add(new ClipboardResourceToProjectResourceMap(
                        kvp.Key.Id,
                        kvp.Value.ResourceConflict.ExistingResourceId));
                });
        }

        private static IEnumerable<KeyValuePair<ResourceClipboardModel, ResourceConflictDecisions>> AdjustableResources(ConflictResolutionDecisions decisions)
        {
            // Entries whose own Resolution, or DefaultResourceDecision when it is null, is
            // anything but IgnorePasted; enumerated twice, once per pass above.
            return decisions.DependencyTree
                            .Where(i => (i.Value.Resolution ?? decisions.DefaultResourceDecision) != ResourceResolutionDecision.IgnorePasted);
        }

        private ResourceNameConflictResolution GetResourceResolution(ResourceConflictDecisions value,
            ResourceResolutionDecision defaultResourceDecision)
        {
            // A quote lock overrides every decision, so the pasted copy is renamed instead of
            // overwriting the existing resource.
            if (value.ResourceConflict.IsLockedByQuote)
            {
                return ResourceNameConflictResolution.Rename;
            }
            // Only KeepPasted overwrites; KeepProjectItem and every other non-ignored decision
            // becomes Rename.
            return (value.Resolution ?? defaultResourceDecision) == ResourceResolutionDecision.KeepPasted ? ResourceNameConflictResolution.Overwrite : ResourceNameConflictResolution.Rename;
        }
    }
}
