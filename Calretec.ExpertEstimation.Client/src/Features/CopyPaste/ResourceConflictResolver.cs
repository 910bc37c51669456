/*
 * Walks the copied resources one at a time so the caller can decide how each name conflict is
 * handled, and collects the resulting paste requests. First-level resources start on a stack.
 * Every other resource waits in a list until a group resource that references it is accepted by
 * keep-both or overwrite, and is then pushed for resolution too. Resources without a conflict are
 * accepted automatically as keep-both. Callers loop on HasMoreConflicts, call exactly one Resolve
 * method for each conflict it reports, and finally call GetResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public class ResourceConflictResolver
    {
        private readonly Dictionary<string, ResourceConflictDto> _conflicts;
        private readonly List<ResourcePasteRequestDto> _results = new List<ResourcePasteRequestDto>();

        private readonly Stack<ResourceClipboardModel> _resourcesThatRequireResolution;
        private readonly List<ResourceClipboardModel> _resourcesNotYetRequiringResolution;

        private ResourceConflictDto _currentConflict;
        private ResourceClipboardModel _currentResource;

        public ResourceConflictResolver(ICollection<string> firstLevelResourceNames,
            ICollection<ResourceClipboardModel> allResources, ICollection<ResourceConflictDto> conflicts)
        {
            // Conflicts are keyed by resource name, so two conflicts with the same ResourceName
            // make ToDictionary throw.
            _conflicts = conflicts.ToDictionary(r => r.ResourceName);

            // This query is deferred, so it is enumerated again by the Except below against the
            // same collections.
            var firstLevelResources = allResources.Where(r => firstLevelResourceNames.Contains(r.Name));
            // A stack hands out resources in reverse order of enumeration, and a group's children
            // pushed later are handled before its remaining siblings.
            _resourcesThatRequireResolution = new Stack<ResourceClipboardModel>(firstLevelResources);

            // These resources are pasted only if some accepted group references them; resources
            // under a kept-existing group are never reached.
            _resourcesNotYetRequiringResolution = allResources.Except(firstLevelResources).ToList();
        }

        public ResourceConflictDto CurrentConflict => _currentConflict;

        public bool HasMoreConflicts()
        {
            // A conflict stays current until a Resolve method clears it, so repeated calls do not
            // skip ahead.
            if (_currentConflict != null)
                return true;

            while (_resourcesThatRequireResolution.Count > 0)
            {
                _currentResource = _resourcesThatRequireResolution.Pop();

                _currentConflict = GetConflict(_currentResource);
                if (_currentConflict != null)
                    return true;

                // With no conflict the resource is accepted as a rename; this may push its
                // children, which the loop then processes.
                ResolveAsKeepBoth();
            }

            return false;
        }

        private ResourceConflictDto GetConflict(ResourceClipboardModel resource)
        {
            if (_conflicts.TryGetValue(resource.Name, out var conflict))
                return conflict;

            return null;
        }

        public IList<ResourcePasteRequestDto> GetResults()
        {
            // This can still pop and auto-accept conflict-free resources; it throws only if a real
            // conflict is left unanswered.
            if (HasMoreConflicts())
                throw new InvalidOperationException("Resource resolution is not yet complete");

            return _results.ToList();
        }

        public void ResolveAsKeepBoth()
        {
            _results.Add(new ResourcePasteRequestDto()
            {
                NameConflictResolution = ResourceNameConflictResolution.Rename,
                Resource = _currentResource
            });

            PushChildResourcesToResolve(_currentResource);

            ClearCurrent();
        }

        /// <summary>
        /// Keep existing adds no request and does not push children, so the whole subtree is
        /// dropped from the paste.
        /// </summary>
        public void ResolveAsKeepExisting()
        {
            ClearCurrent();
        }

        public void ResolveAsOverwrite()
        {
            _results.Add(new ResourcePasteRequestDto()
            {
                NameConflictResolution = ResourceNameConflictResolution.Overwrite,
                Resource = _currentResource
            });

            PushChildResourcesToResolve(_currentResource);

            ClearCurrent();
        }

        /// <summary>
        /// Children are matched by clipboard Id against the ResourceId on the group's cost estimate
        /// lines. Removing a child from the waiting list means a child shared by two groups is
        /// pushed only once.
        /// </summary>
        private void PushChildResourcesToResolve(ResourceClipboardModel currentResource)
        {
            if (!currentResource.IsGroupResource)
                return;

            //Note this relies on the child elements in the clipboard model having resource IDs
            //Which mean we can only resolve conflicts for resources copied from this version of the app onwards
            var resourceIds = currentResource.CostEstimate.Lines.Where(l => l.ResourceId.IsNotNullOrEmpty()).Select(l => l.ResourceId).ToHashSet();
            // ToList takes a copy because the waiting list is modified inside the loop.
            foreach (var childResource in _resourcesNotYetRequiringResolution.ToList().Where(r => resourceIds.Contains(r.Id)))
            {
                _resourcesNotYetRequiringResolution.Remove(childResource);
                _resourcesThatRequireResolution.Push(childResource);
            }
        }

        private void ClearCurrent()
        {
            _currentResource = null;
            _currentConflict = null;
        }

        /// <summary>
        /// This is only an estimate: the current conflict and children not yet pushed are not
        /// counted.
        /// </summary>
        public int GetEstimatedConflictsRemaining()
        {
            return _resourcesThatRequireResolution.Count(r => _conflicts.ContainsKey(r.Name));
        }
    }
}
