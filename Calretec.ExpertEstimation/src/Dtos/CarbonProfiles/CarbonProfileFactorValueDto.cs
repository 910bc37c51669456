/*
 * Pairs a carbon factor id with an optional decimal value for one factor of a carbon profile. The
 * setters are private, so only the constructors and serialisation set them.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles
{
    [ProtoContract]
    public sealed class CarbonProfileFactorValueDto : ICarbonProfileFactorValue
    {
        private CarbonProfileFactorValueDto()
        {
        }

        /// <summary>
        /// A factor of the profile with no value (a blank cell clears it).
        /// </summary>
        public CarbonProfileFactorValueDto(Guid carbonFactorId) : this(carbonFactorId, null)
        {
        }

        /// <summary>
        /// A null value stays null and is not turned into zero. The one-argument constructor
        /// depends on this to represent a blank.
        /// </summary>
        public CarbonProfileFactorValueDto(Guid carbonFactorId, decimal? value)
        {
            CarbonFactorId = carbonFactorId;
            Value = value;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid CarbonFactorId
        {
            get;
            private set;
        }

        [ProtoMember(2)]
        [DataMember]
        public decimal? Value
        {
            get;
            private set;
        }

        /// <summary>
        /// There is no argument check, so a null factorValue throws NullReferenceException as soon
        /// as its properties are read.
        /// </summary>
        public static CarbonProfileFactorValueDto Create(ICarbonProfileFactorValue factorValue)
        {
            return new CarbonProfileFactorValueDto(factorValue.CarbonFactorId, factorValue.Value);
        }
    }
}
