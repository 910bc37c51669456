/*
 * Holds a carbon factor's id, name, description, unit and grouping for protobuf transfer. The
 * properties have private setters, so outside serialisation only the constructor sets them. The
 * static Create methods copy from any ICarbonFactor, either one at a time or from a sequence.
 * DisplayName gives the type the name CarbonFactorResponseModel.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles
{
    [ProtoContract]
    [DisplayName("CarbonFactorResponseModel")]
    public class CarbonFactorDto : ICarbonFactor
    {
        /// <summary>
        /// Private, so code outside the class builds instances through the public constructor or
        /// Create.
        /// </summary>
        private CarbonFactorDto()
        {
        }

        public CarbonFactorDto(
            Guid id,
            string name,
            string description,
            string unit,
            string grouping)
        {
            Id = id;
            Name = name;
            Description = description;
            Unit = unit;
            Grouping = grouping;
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
        public string Unit
        {
            get;
            private set;
        }

        [ProtoMember(5)]
        [DataMember]
        public string Grouping
        {
            get;
            private set;
        }

        public static CarbonFactorDto Create(ICarbonFactor factor)
        {
            // A null factor throws ArgumentNullException before any of its properties are read.
            if (factor == null)
            {
                throw new ArgumentNullException(nameof(factor));
            }

            return new CarbonFactorDto(factor.Id, factor.Name, factor.Description, factor.Unit, factor.Grouping);
        }

        /// <summary>
        /// Maps each factor through the single-item Create, so a null element throws
        /// ArgumentNullException and a null sequence makes Select throw. An empty sequence gives an
        /// empty array.
        /// </summary>
        public static CarbonFactorDto[] Create(IEnumerable<ICarbonFactor> factors)
        {
            return factors.Select(Create).ToArray();
        }
    }
}
