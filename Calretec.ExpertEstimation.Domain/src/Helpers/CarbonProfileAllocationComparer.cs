/*
 * Compares a pasted resource's carbon profile allocations with an existing resource's allocations
 * and reports each mismatch as a Difference. Existing allocations hold profile IDs, so they are
 * first turned into name and multiplier pairs through carbonProfilesById. Pasted allocations
 * already carry names. Both sides are then reduced to name-keyed dictionaries and compared key by
 * key. Each changed, removed or added profile becomes one entry, labelled by CreateDifference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Helpers
{
    public static class CarbonProfileAllocationComparer
    {
        /// <summary>
        /// Returns true only when the comparison yields no differences. Only carbonProfilesById is
        /// null-checked, and that check throws before differences is assigned; the two resources
        /// are dereferenced directly.
        /// </summary>
        public static bool AreAllocationsEqual(ResourceClipboardModel newResource, IBaseResource baseResource,
            IDictionary<Guid, ICarbonProfile> carbonProfilesById, out IReadOnlyCollection<Difference> differences)
        {
            if (carbonProfilesById == null)
            {
                throw new ArgumentNullException(nameof(carbonProfilesById));
            }

            differences = Array.Empty<Difference>();

            var existingAllocations = baseResource.CarbonProfileAllocations;
            var newAllocations = newResource.CarbonProfileAllocations;

            // When both sides are null or empty they count as equal, and the profile map is never
            // consulted.
            if ((newAllocations == null || newAllocations.Length == 0) && (existingAllocations == null || existingAllocations.Length == 0))
            {
                return true;
            }

            // An existing allocation whose ID has no entry in the map is dropped here. So an
            // unknown profile on the existing side never appears as removed.
            var existingCarbonProfileAllocations = existingAllocations?.Select(allocation => // these are IDs and profiles are names
            {
                if (!carbonProfilesById.TryGetValue(allocation.CarbonProfileId, out var value))
                {
                    return null;
                }

                return new CarbonProfileAllocation(value.Name, allocation.Multiplier);
            }).Where(item => item != null).ToArray() ?? Array.Empty<CarbonProfileAllocation>();

            // Pasted names are taken exactly as given, with no lookup against the profile map.
            var newCarbonProfileAllocations = newAllocations?.Select(allocation => // these are names and profiles are names
            {
                return new CarbonProfileAllocation(allocation.CarbonProfileName, allocation.Multiplier);
            }).ToArray() ?? Array.Empty<CarbonProfileAllocation>();

            var existingAllocationDictionary = CreateAllocationDictionary(existingCarbonProfileAllocations);
            var newAllocationDictionary = CreateAllocationDictionary(newCarbonProfileAllocations);

            differences = CompareCarbonAllocations(existingAllocationDictionary, newAllocationDictionary);

            return differences.Count == 0;
        }

        /// <summary>
        /// The dictionary uses the default ordinal, case-sensitive comparer, so names that differ
        /// only in case become separate keys. A repeated name keeps its last multiplier: [(A, 2),
        /// (A, 3)] gives {A: 3}.
        /// </summary>
        private static Dictionary<string, decimal?> CreateAllocationDictionary(CarbonProfileAllocation[] newCarbonProfileAllocations)
        {
            var allocationDictionary = new Dictionary<string, decimal?>(newCarbonProfileAllocations.Length);
            foreach (CarbonProfileAllocation allocation in newCarbonProfileAllocations)
            {
                allocationDictionary[allocation.ProfileName] = allocation.Multiplier;
            }

            return allocationDictionary;
        }

        /// <summary>
        /// Walks the existing keys first to find changed and removed profiles, then finds keys that
        /// exist only on the new side to report as new.
        /// </summary>
        private static IReadOnlyCollection<Difference> CompareCarbonAllocations(IReadOnlyDictionary<string, decimal?> existingAllocations,
            IReadOnlyDictionary<string, decimal?> newAllocations)
        {
            if (existingAllocations.Count == 0 && newAllocations.Count == 0)
            {
                return Array.Empty<Difference>();
            }

            var differences = new List<Difference>();
            foreach (var existingAllocation in existingAllocations)
            {
                var key = existingAllocation.Key;
                var existingCarbonValue = existingAllocation.Value;
                if (newAllocations.TryGetValue(key, out var newCarbonValue))
                {
                    // Lifted decimal? comparison treats null and null as equal but null and 1 as
                    // different. For example, existing null against new 1 is reported as "(empty)"
                    // against "1.00", since "F" uses the current culture's default decimal digits.
                    if (existingCarbonValue != newCarbonValue)
                    {
                        differences.Add(CreateDifference(key, existingCarbonValue?.ToString("F") ?? "(empty)", newCarbonValue?.ToString("F") ?? "1.0"));
                    }
                }
                else
                {
                    // A key missing from the new side is reported as "(removed)", and a null
                    // existing multiplier is shown as "1.0".
                    differences.Add(CreateDifference(key, existingCarbonValue?.ToString("F") ?? "1.0", "(removed)"));
                }
            }

            // Except uses the default string comparer, leaving only names with no exact match
            // among the existing keys.
            var newAllocationsAsArray = newAllocations.Keys.Except(existingAllocations.Keys).ToArray();
            foreach (var name in newAllocationsAsArray)
            {
                if (newAllocations.TryGetValue(name, out var newCarbonValue))
                {
                    differences.Add(CreateDifference(name, "(new)", newCarbonValue?.ToString("F") ?? "1.0"));
                }
            }

            return differences;
        }

        /// <summary>
        /// The Parameter label ends in ": " so the caller can append the values directly.
        /// </summary>
        private static Difference CreateDifference(string profileName, string existingValue, string newValue)
        {
            return new Difference
            {
                Parameter = $"Carbon Profile '{profileName}': ",
                Existing = existingValue,
                New = newValue
            };
        }

        /// <summary>
        /// Holds one name and multiplier pair while the allocations are being converted. Its
        /// equality ignores case in the name under the current culture and compares multipliers as
        /// nullable decimals.
        /// </summary>
        private sealed class CarbonProfileAllocation
        {
            internal CarbonProfileAllocation(string profileName, decimal? multiplier)
            {
                this.ProfileName = profileName;
                this.Multiplier = multiplier;
            }

            internal string ProfileName { get; }

            internal decimal? Multiplier { get; }

            public override string ToString()
            {
                return this.Multiplier == null ? $"{this.ProfileName} - (empty)" : $"{this.ProfileName} - {this.Multiplier}";
            }

            private bool Equals(CarbonProfileAllocation other)
            {
                return string.Equals(this.ProfileName, other.ProfileName, StringComparison.CurrentCultureIgnoreCase) && this.Multiplier == other.Multiplier;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                return obj is CarbonProfileAllocation other && this.Equals(other);
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(this.ProfileName, this.Multiplier);
            }

            public static bool operator ==(CarbonProfileAllocation left, CarbonProfileAllocation right)
            {
                return Equals(left, right);
            }

            public static bool operator !=(CarbonProfileAllocation left, CarbonProfileAllocation right)
            {
                return !Equals(left, right);
            }
        }
    }
}
