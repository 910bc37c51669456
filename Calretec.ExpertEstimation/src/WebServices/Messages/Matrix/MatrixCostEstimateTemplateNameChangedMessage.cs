using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Message for Notifications about changed name in cost estimate template
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixCostEstimateTemplateNameChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        ///  This message was created in non project context 
        /// </summary>
        public MatrixCostEstimateTemplateNameChangedMessage() : base(Guid.Empty)
        {
            // Do nothing
        }

        /// <summary>
        /// Constructor for Project context
        /// </summary>
        public MatrixCostEstimateTemplateNameChangedMessage(Guid projectId) : base(projectId)
        {

        }

        /// <summary>
        /// Id of the template
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Matrix id
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// Name of the template
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string Name { get; set; }
    }
}
