/*
 * Wraps an array of unit-per-unit DTOs in its own contract, so a list can sit as one value inside
 * a dictionary keyed by resource id, as in ResourceUnitPerUnitChangedMessage.
 */
using Calretec.ExpertEstimation.WebServices.Resource;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource.NestedCollectionDtos
{
    [System.Runtime.Serialization.DataContract, ProtoBuf.ProtoContract]
    public sealed class UnitsPerUnitsDto
    {
        public UnitsPerUnitsDto()
        {
        }

        public UnitsPerUnitsDto(IEnumerable<UnitPerUnitDto> unitsPerUnits)
        {
            // ToArray takes a snapshot of the sequence, so a lazy or later-changed source does not
            // alter the stored array. A null argument throws.
            UnitsPerUnits = unitsPerUnits.ToArray();
        }

        /// <summary>
        /// Defaults to an empty array rather than null.
        /// </summary>
        [System.Runtime.Serialization.DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public UnitPerUnitDto[] UnitsPerUnits { get; set; } = System.Array.Empty<UnitPerUnitDto>();
    }
}
