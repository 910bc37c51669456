/*
 * Carries one flag for the entity named by the inherited Id, telling whether its values are
 * calculated from spread results. An instance built with the parameterless constructor and never
 * assigned holds false, the bool default.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Command
{
    [ProtoContract]
    [DataContract]
    public class UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequestDto : EntityDto
    {
        public UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequestDto()
        {
        }

        public UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequestDto(Guid id, bool valuesCalculatedBasedOnSpreadResults)
        {
            Id = id;
            ValuesCalculatedBasedOnSpreadResults = valuesCalculatedBasedOnSpreadResults;
        }

        [ProtoMember(1)]
        [DataMember]
        public bool ValuesCalculatedBasedOnSpreadResults { get; set; }
    }
}
