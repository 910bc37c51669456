/*
 * Serializable copy of a carbon profile allocation, which holds a profile id and an optional
 * multiplier. It can be built from a single ICarbonProfileAllocation or from a whole array of
 * them.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Exports a <see cref="ICarbonProfileAllocation"/>.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CarbonProfileAllocation", Namespace = "http://estimation.example/ExpertEstimation")]
    public sealed class CarbonProfileAllocationExportModel : ICarbonProfileAllocation
    {
        [DataMember]
        public Guid CarbonProfileId { get; set; }

        /// <summary>
        /// Serialized under the element name Factor, not Multiplier, so renaming this property
        /// leaves the XML name unchanged.
        /// </summary>
        [DataMember(Name = "Factor")]
        public decimal? Multiplier { get; set; }

        /// <summary>
        /// Creates an instance of a <see cref="CarbonProfileAllocationExportModel"/>
        /// wrapping the allocation properties.
        /// </summary>
        public static CarbonProfileAllocationExportModel Create(ICarbonProfileAllocation item)
        {
            return new CarbonProfileAllocationExportModel
            {
                CarbonProfileId = item.CarbonProfileId,
                Multiplier = item.Multiplier,
            };
        }

        /// <summary>
        /// Maps each element through the single-item Create in order, so the result has the same
        /// length as items, which must be non-null.
        /// </summary>
        public static CarbonProfileAllocationExportModel[] Create(ICarbonProfileAllocation[] items)
        {
            return items.Select(Create).ToArray();
        }
    }
}
