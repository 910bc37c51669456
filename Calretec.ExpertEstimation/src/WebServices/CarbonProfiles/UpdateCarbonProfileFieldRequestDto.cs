using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// Request for a partial update of one carbon profile; Field is a flag set of the members that
    /// carry a value, and the server applies only those.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public sealed class UpdateCarbonProfileFieldRequestDto
    {
        /// <summary>
        /// Parameterless constructor kept for the serializers, which set the private setters
        /// directly.
        /// </summary>
        private UpdateCarbonProfileFieldRequestDto()
        {
        }

        public UpdateCarbonProfileFieldRequestDto(Guid id)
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

        [ProtoMember(4)]
        [DataMember]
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

        [ProtoMember(8, OverwriteList = true)]
        [DataMember]
        public CarbonProfileFactorValueDto[] Factors { get; private set; } = Array.Empty<CarbonProfileFactorValueDto>();

        /// <summary>
        /// A request that updates one field of the profile with the given id.
        /// </summary>
        public static UpdateCarbonProfileFieldRequestDto Create(Guid id, CarbonProfileField field, object value)
        {
            var request = new UpdateCarbonProfileFieldRequestDto(id);
            request.SetField(field, value);
            return request;
        }

        /// <summary>
        /// Adds one field to the Field flags and stores its value. Text values are converted with
        /// ToString, so null stays null; factor values must be a collection of
        /// ICarbonProfileFactorValue (null gives none).
        /// </summary>
        public void SetField(CarbonProfileField field, object value)
        {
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
                    Factors = ((IEnumerable<ICarbonProfileFactorValue>)value ?? Enumerable.Empty<ICarbonProfileFactorValue>())
                        .Select(CarbonProfileFactorValueDto.Create)
                        .ToArray();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(field), field, "Field not currently supported.");
            }

            Field |= field;
        }
    }
}
