/*
 * Maps the project's MarginSettings, an id plus two boolean flags about contract value margins, to
 * and from a protobuf-net contract. Null maps to null in both directions.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectPropertiesMarginSettingsSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        
        [ProtoMember(2)]
        public bool IncludeProvisionalSumsInContractValueMargin { get; }
        
        [ProtoMember(3)]
        public bool CalculateContractValueMarginsAsOne { get; }

        /// <summary>
        /// All members keep their defaults: the default Guid and both flags false.
        /// </summary>
        public ProjectPropertiesMarginSettingsSurrogate()
        {
        }
        
        public ProjectPropertiesMarginSettingsSurrogate(
            Guid id, 
            bool includeProvisionalSumsInContractValueMargin, 
            bool calculateContractValueMarginsAsOne
            )
        {
            Id = id;
            IncludeProvisionalSumsInContractValueMargin = includeProvisionalSumsInContractValueMargin;
            CalculateContractValueMarginsAsOne = calculateContractValueMarginsAsOne;
        }

        public static implicit operator ProjectPropertiesMarginSettingsSurrogate(MarginSettings value)
        {
            // The flags are passed in the order the surrogate constructor declares them; both are
            // bool, so a swapped pair would still compile.
            return value != null
                ? new ProjectPropertiesMarginSettingsSurrogate(value.Id, value.IncludeProvisionalSumsInContractValueMargin,
                    value.CalculateContractValueMarginsAsOne)
                : (ProjectPropertiesMarginSettingsSurrogate) null;
        }

        /// <summary>
        /// MarginSettings is constructed from the two flags alone, so the Id must be restored
        /// through the initializer afterwards; without that step the rebuilt settings would keep
        /// whatever Id their constructor gave them.
        /// </summary>
        public static implicit operator MarginSettings(ProjectPropertiesMarginSettingsSurrogate value)
        {
            return value != null
                ? new MarginSettings(value.IncludeProvisionalSumsInContractValueMargin, value.CalculateContractValueMarginsAsOne){Id = value.Id}
                : null;
        }
    }
}
