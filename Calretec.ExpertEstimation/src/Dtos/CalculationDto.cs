/*
 * Carries a request to run one kind of scheduled calculation, optionally limited to a set of
 * entity ids, in a shape that binary, protobuf and data-contract serializers can all handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums;

using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class CalculationDto
    {
        public CalculationDto()
        {
        }


        public CalculationDto(
            ScheduledCalculationType calculationType
        )
        {
            CalculationType = calculationType;
        }


        /// <summary>
        /// Copies ids with ToList, so later changes to the caller's list don't alter this request;
        /// a null ids argument throws ArgumentNullException.
        /// </summary>
        public CalculationDto(
            ScheduledCalculationType calculationType,
            List<Guid> ids
        )
        {
            CalculationType = calculationType;
            Ids = ids.ToList();
        }


        /// <summary>
        /// Gets or sets the type of the calculation.
        /// </summary>
        [DataMember]
        [ProtoMember( 1 )]
        public ScheduledCalculationType CalculationType { get; set; }


        /// <summary>
        /// Gets or sets the ids.
        /// </summary>
        [DataMember]
        [ProtoMember( 2 )]
        public List<Guid> Ids { get; set; } = new List<Guid>();
    }
}
