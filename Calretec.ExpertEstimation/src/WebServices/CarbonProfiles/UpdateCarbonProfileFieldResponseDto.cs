/*
 * Response that carries only the carbon profile fields that were set. Each SetField call stores
 * one value and ORs its CarbonProfileField value into Field, so after several calls Field records
 * every field set. Serialization uses fixed protobuf member numbers alongside DataContract
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    [ProtoContract]
    [DataContract]
    public sealed class UpdateCarbonProfileFieldResponseDto : ICarbonProfileBase
    {
        /// <summary>
        /// Parameterless constructor that lets serializers create an instance before filling its
        /// members.
        /// </summary>
        private UpdateCarbonProfileFieldResponseDto()
        {
        }

        public UpdateCarbonProfileFieldResponseDto(Guid id)
        {
            Id = id;
        }

        [ProtoMember(1)]
        [DataMember]
        public CarbonProfileField Field { get; private set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid Id { get; private set; }

        [ProtoMember(3)]
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// This member has a ProtoMember but no DataMember, so DataContract serialization leaves
        /// Description out while protobuf includes it.
        /// </summary>
        [ProtoMember(4)]
        public string Description { get; private set; }

        [ProtoMember(5)]
        [DataMember]
        public string Category { get; private set; }

        [ProtoMember(6)]
        [DataMember]
        public string Notes { get; private set; }

        [ProtoMember(7)]
        [DataMember]
        public string Unit { get; private set; }

        /// <summary>
        /// OverwriteList makes protobuf replace the default empty array on deserialization rather
        /// than append to it.
        /// </summary>
        [ProtoMember(8, OverwriteList = true)]
        [DataMember]
        public CarbonProfileFactorValueDto[] Factors { get; private set; } = Array.Empty<CarbonProfileFactorValueDto>();

        public void SetField(CarbonProfileField field, object value)
        {
            // The flag is ORed in before the switch, so a value matching no case still adds its
            // bits to Field before the exception is thrown.
            Field |= field;
            switch (field)
            {
                case CarbonProfileField.Name:
                    Name = value?.ToString();
                    break;

                case CarbonProfileField.Description:
                    Description = value?.ToString();
                    break;

                case CarbonProfileField.Category:
                    Category = value?.ToString();
                    break;

                case CarbonProfileField.Notes:
                    Notes = value?.ToString();
                    break;

                case CarbonProfileField.Unit:
                    Unit = value?.ToString();
                    break;

                case CarbonProfileField.Factors:
                    // value must be a non-null IReadOnlyCollection<ICarbonProfileFactorValue>, and
                    // each element is converted with CarbonProfileFactorValueDto.Create.
                    Factors = ((IReadOnlyCollection<ICarbonProfileFactorValue>)value).Select(CarbonProfileFactorValueDto.Create).ToArray();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(field), field, "Field not currently suppoted.");
            }
        }
    }
}
