using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.PasteDataProcessors
{
    /// <summary>
    /// Builds the carbon profile part of a paste from the decided profiles: the pasted factors, the
    /// profiles to add (new ones and those kept beside the project's) and those that overwrite the
    /// project's. Profiles whose project copy is kept are not sent.
    /// </summary>
    public abstract class CarbonProfilePasteDataBase
    {
        private readonly ICarbonProfilePasteDataProcessor _carbonProfilePasteDataProcessor;

        protected CarbonProfilePasteDataBase(ICarbonProfilePasteDataProcessor carbonProfilePasteDataProcessor)
        {
            _carbonProfilePasteDataProcessor = carbonProfilePasteDataProcessor;
        }

        protected void ProcessCarbonProfiles(ResourceConflictResults results, ResourceScheduleDetailsClipboardModel details, ConflictResolutionDecisions decisions)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));

            var clipboardCarbonProfiles = details?.CarbonProfiles;
            if (clipboardCarbonProfiles == null)
            {
                return;
            }

            // The conflicted profiles are the ones whose names the project holds; the extraction has
            // already given every pasted profile the id its allocations point at.
            var requests = _carbonProfilePasteDataProcessor.Process(
                decisions.NonConflictingCarbonProfiles,
                decisions.ConflictedCarbonProfiles,
                decisions.DefaultCarbonProfileDecision,
                decisions.ConflictedCarbonProfiles.Keys.Select(i => i.Reference).ToArray(),
                false);

            results.CarbonProfiles = ToPasteRequest(requests, clipboardCarbonProfiles.Factors);
        }

        public static PasteCarbonProfilesRequest ToPasteRequest(IEnumerable<CarbonProfilePasteRequestDto> requests, CarbonFactorClipboardModel[] factors)
        {
            var requestList = requests.ToList();

            return new PasteCarbonProfilesRequest
            {
                Factors = factors ?? Array.Empty<CarbonFactorClipboardModel>(),
                NewProfiles = requestList
                    .Where(i => i.NameConflictResolution == CarbonProfileNameConflictResolution.NoConflict
                                || i.NameConflictResolution == CarbonProfileNameConflictResolution.KeepBoth)
                    .Select(i => i.Model)
                    .ToArray(),
                UpdateExistingCarbonProfiles = requestList
                    .Where(i => i.NameConflictResolution == CarbonProfileNameConflictResolution.KeepDonor)
                    .Select(i => i.Model)
                    .ToArray()
            };
        }
    }
}
