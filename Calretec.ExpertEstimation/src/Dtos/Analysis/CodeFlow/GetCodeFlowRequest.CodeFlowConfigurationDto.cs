/*
 * Holds the code set selection taken from a code flow configuration data model. The Factory
 * delegate has the same signature as the public constructor, so it can be bound to that
 * constructor to build instances.
 */
using Calretec.ExpertEstimation.Interfaces.CodeFlow;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow
{
    [ProtoContract]
    [DataContract]
    public class CodeFlowConfigurationDto
    {
        public delegate CodeFlowConfigurationDto Factory(ICodeFlowConfigurationDataModel configuration);

        protected CodeFlowConfigurationDto() { }

        public CodeFlowConfigurationDto(ICodeFlowConfigurationDataModel configuration)
        {
            CodeSetId = configuration.CodeSetId;
        }

        /// <summary>
        /// Nullable, so a configuration without a code set is carried as null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid? CodeSetId { get; set; }
    }
}
