using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Helpers.Resources
{
    /// <summary>
    /// Reads a resource's carbon profile allocations from the text the resource grid shows and
    /// copies: allocations separated by ";", each "profile name" or "profile name, multiplier"
    /// (e.g. "Steel, 1.5;Timber").
    /// </summary>
    public static class CarbonProfileClipboardHelper
    {
        /// <summary>
        /// Blank text gives no allocations. A name no profile has, or a multiplier that is not a
        /// number, makes the text invalid (false); the unknown names are returned, and the
        /// allocations found are still given.
        /// </summary>
        public static bool TryGetCarbonProfileAllocations(string data,
            IReadOnlyDictionary<string, CarbonProfileDataModel> carbonProfilesByName,
            out CarbonProfileAllocationClipboardModel[] allocations,
            out string[] unknownProfileNames)
        {
            var found = new List<CarbonProfileAllocationClipboardModel>();
            var unknown = new List<string>();
            var isValid = true;

            foreach (var part in (data ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var pieces = part.Split(new[] { ',' }, 2);
                var name = pieces[0].Trim();
                if (name.Length == 0)
                {
                    continue;
                }

                decimal? multiplier = null;
                if (pieces.Length > 1 && !string.IsNullOrWhiteSpace(pieces[1]))
                {
                    if (AssignmentInspector.CanConvertStringToDecimal(pieces[1].Trim(), out var value))
                    {
                        multiplier = value;
                    }
                    else
                    {
                        isValid = false;
                        continue;
                    }
                }

                if (carbonProfilesByName == null || !carbonProfilesByName.TryGetValue(name, out var profile))
                {
                    unknown.Add(name);
                    isValid = false;
                    continue;
                }

                found.Add(new CarbonProfileAllocationClipboardModel(profile.Id, profile.Name, multiplier));
            }

            allocations = found.ToArray();
            unknownProfileNames = unknown.Distinct().ToArray();
            return isValid;
        }
    }
}
