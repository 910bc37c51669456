/*
 * Carries everything chosen during conflict resolution for a resource paste, together with a map
 * type that pairs a clipboard resource id with the project resource it corresponds to.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public class ResourceConflictResults : GlobalDefineConflictResults
    {
        /// <summary>
        /// The lists are created here and have private setters, so they are never null.
        /// CarbonProfiles stays null until it is assigned.
        /// </summary>
        public ResourceConflictResults()
        {
            UsedProjectResources = new List<ClipboardResourceToProjectResourceMap>();
            Resources = new List<ResourcePasteRequestDto>();
            Templates = new List<ResourceTemplatePasteRequest>();
            Currencies = new List<ResourceCurrencyPasteDto>();
            TakeOffs = new List<TakeOffSetPasteRequest>();
        }

        /// <summary>
        /// Any queued resource, template, currency, take-off or carbon profile data counts.
        /// UsedProjectResources and IncludeCodeSetAllocations do not count. A null CarbonProfiles
        /// compares as not true, so it counts as nothing.
        /// </summary>
        public override bool HasConflicts =>
            Resources.Any()
            || Templates.Any()
            || Currencies.Any()
            || TakeOffs.Any()
            || CarbonProfiles?.HasData() == true
            || base.HasConflicts;

        public List<ClipboardResourceToProjectResourceMap> UsedProjectResources { get; private set; }
        public List<ResourcePasteRequestDto> Resources { get; private set; }
        public List<ResourceTemplatePasteRequest> Templates { get; private set; }
        public List<ResourceCurrencyPasteDto> Currencies { get; private set; }
        public List<TakeOffSetPasteRequest> TakeOffs { get; private set; }
        public PasteCarbonProfilesRequest CarbonProfiles { get; set; }

        public bool IncludeCodeSetAllocations { get; set; }
    }

    /// <summary>
    /// An immutable pair: the id a resource had on the clipboard and the id of a project resource.
    /// </summary>
    public class ClipboardResourceToProjectResourceMap
    {
        public ClipboardResourceToProjectResourceMap(System.Guid clipboardResourceId, System.Guid projectResourceId)
        {
            ClipboardResourceId = clipboardResourceId;
            ProjectResourceId = projectResourceId;
        }

        public System.Guid ClipboardResourceId { get; }
        public System.Guid ProjectResourceId { get; }
    }
}
