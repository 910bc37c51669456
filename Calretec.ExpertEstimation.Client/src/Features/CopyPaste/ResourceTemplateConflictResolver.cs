/*
 * Turns clipboard templates and their server-reported name conflicts into template paste requests.
 * Templates with no conflict are queued at construction under their own names. Conflicts are then
 * handed out one at a time in list order. Keep both renames the clipboard model to a name not used
 * by existing templates or queued requests. Keep existing drops the template. The caller must
 * answer each conflict before asking HasMoreConflicts again, and may call GetResults only once
 * none remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public class ResourceTemplateConflictResolver
    {
        private readonly ResourceTemplateClipboardModel[] _models;
        private readonly ICollection<ResourceCalculationTemplateViewModel> _allTemplates;

        private ResourceTemplateConflictDto _currentConflict;

        public ResourceTemplateConflictResolver(ICollection<ResourceTemplateConflictDto> conflicts, ResourceTemplateClipboardModel[] models, ICollection<ResourceCalculationTemplateViewModel> allTemplates)
        {
            _models = models;
            _allTemplates = allTemplates;
            _conflicts = conflicts.ToList();

            // This must run after _conflicts is assigned because it reads that list. _results is
            // already set by its field initializer.
            AddNonconflictingTemplates();
        }

        private void AddNonconflictingTemplates()
        {
            // Matching here uses exact, case-sensitive name equality.
            _models
                .Where(m => _conflicts.None(c => c.ResourceTemplateName == m.Name))
                .ForEach(m => _results.Add(new ResourceTemplatePasteRequest() { ClipboardModel = m, OriginalName = m.Name }));
        }

        public ResourceTemplateConflictDto CurrentConflict => _currentConflict;

        public bool HasMoreConflicts()
        {
            if (_currentConflict != null)
                return true;

            // The conflict is removed from the list once it becomes current, so the remaining
            // count excludes it.
            if (_conflicts.Count > 0)
            {
                _currentConflict = _conflicts.First();
                _conflicts.Remove(_currentConflict);

                return true;
            }

            return false;
        }

        public IList<ResourceTemplatePasteRequest> GetResults()
        {
            if (HasMoreConflicts())
                throw new InvalidOperationException("Resource Template resolution is not yet complete");

            return _results.ToList();
        }

        private readonly List<ResourceTemplateConflictDto> _conflicts;
        private readonly List<ResourceTemplatePasteRequest> _results = new List<ResourceTemplatePasteRequest>();

        public void ResolveAsKeepBoth()
        {
            var name = _currentConflict.ResourceTemplateName;
            // First throws if no clipboard model has the conflicting name. The renamed model is
            // the same object later placed in the request.
            var model = _models.First(i => i.Name == name);
            // The uniqueness check is case-insensitive and also covers names already queued, so
            // two kept-both copies cannot collide. " ({0})" is the pattern for the added suffix.
            model.Name = name.ToUniqueString(_allTemplates.Select(i => i.Name).Union(_results.Select(i => i.ClipboardModel.Name)), StringComparison.CurrentCultureIgnoreCase, " ({0})");

            // OriginalName keeps the clashing name alongside the model's new name.
            _results.Add(new ResourceTemplatePasteRequest()
            {
                OriginalName = _currentConflict.ResourceTemplateName,
                ClipboardModel = model
            });

            ClearCurrent();
        }

        public void ResolveAsOverwrite()
        {
        }

        /// <summary>
        /// No request is added, so this template is left out of the paste.
        /// </summary>
        public void ResolveAsKeepExisting()
        {
            ClearCurrent();
        }

        private void ClearCurrent()
        {
            _currentConflict = null;
        }

        public int GetEstimatedConflictsRemaining()
        {
            return _conflicts.Count;
        }
    }
}
