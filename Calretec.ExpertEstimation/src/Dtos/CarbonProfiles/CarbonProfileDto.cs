/*
 * Holds a carbon profile for protobuf transfer: its id, name, description, category, notes, unit
 * and factor values. The properties have private setters, so outside serialisation only the
 * constructor sets them. Create copies from an ICarbonProfile and converts each factor value with
 * CarbonProfileFactorValueDto.Create. The sequence overload does the same for many profiles.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles
{
    [ProtoContract]
    public sealed class CarbonProfileDto : ICarbonProfileBase
    {
        private CarbonProfileDto()
        {
        }

        /// <summary>
        /// The parameters take unit before category, which differs from the property and tag order,
        /// so take care when passing arguments by position.
        /// </summary>
        public CarbonProfileDto(
            Guid id,
            string name,
            string description,
            string unit,
            string category,
            string notes,
            CarbonProfileFactorValueDto[] factorValues)
        {
            Id = id;
            Name = name;
            Description = description;
            Category = category;
            Notes = notes;
            FactorValues = factorValues;
            Unit = unit;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id
        {
            get;
            private set;
        }

        [ProtoMember(2)]
        [DataMember]
        public string Name
        {
            get;
            private set;
        }

        [ProtoMember(3)]
        [DataMember]
        public string Description
        {
            get;
            private set;
        }

        [ProtoMember(4)]
        [DataMember]
        public string Category
        {
            get;
            private set;
        }

        [ProtoMember(5)]
        [DataMember]
        public string Notes
        {
            get;
            private set;
        }

        [ProtoMember(6)]
        [DataMember]
        public string Unit
        {
            get;
            private set;
        }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the array instead of appending to it when
        /// reading. The initializer gives an instance made by the private constructor an empty
        /// array, while the public constructor stores its argument as is, even null.
        /// </summary>
        [ProtoMember(7, OverwriteList = true)]
        [DataMember]
        public CarbonProfileFactorValueDto[] FactorValues
        {
            get;
            private set;
        } = Array.Empty<CarbonProfileFactorValueDto>();

        public static CarbonProfileDto Create(ICarbonProfile profile)
        {
            if (profile == null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            // Only the Values of FactorValues are copied, and each converted value keeps its own
            // CarbonFactorId.
            var factorValues = profile.FactorValues.Values.Select(CarbonProfileFactorValueDto.Create).ToArray();

            return new CarbonProfileDto(
                profile.Id,
                profile.Name,
                profile.Description,
                profile.Unit,
                profile.Category,
                profile.Notes,
                factorValues);
        }

        /// <summary>
        /// A null element throws ArgumentNullException through the single-item Create. An empty
        /// sequence gives an empty array.
        /// </summary>
        public static CarbonProfileDto[] Create(IEnumerable<ICarbonProfile> profiles)
        {
            return profiles.Select(Create).ToArray();
        }
    }
}
