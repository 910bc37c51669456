using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Message for Notifications about changed values in cost estimate templates
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixCostEstimateTemplateChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        ///  This message was created in non project context 
        /// </summary>
        public MatrixCostEstimateTemplateChangedMessage() : base(Guid.Empty)
        {
            // Do nothing
        }

        /// <summary>
        /// Constructor for Project context
        /// </summary>
        public MatrixCostEstimateTemplateChangedMessage(Guid projectId) : base(projectId)
        {
            
        }

        /// <summary>
        /// Matrix id
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// Matrix name 
        /// </summary>
        [DataMember(IsRequired = false)]
        [ProtoMember(2)]
        public string MatrixName { get; set; }

        /// <summary>
        /// List of updated Templates
        /// </summary>
        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public List<MatrixCostEstimateTemplateDto> Updated { get; set; } = new List<MatrixCostEstimateTemplateDto>();
    }
}
