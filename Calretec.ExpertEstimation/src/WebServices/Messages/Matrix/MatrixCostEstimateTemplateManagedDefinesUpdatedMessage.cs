using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Message for Notifications about changed managed defines in cost estimate templates
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixCostEstimateTemplateManagedDefinesUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        ///  This message was created in non project context 
        /// </summary>
        public MatrixCostEstimateTemplateManagedDefinesUpdatedMessage() : base(Guid.Empty)
        {
            // Do nothing
        }

        /// <summary>
        /// Constructor for Project context
        /// </summary>
        public MatrixCostEstimateTemplateManagedDefinesUpdatedMessage(Guid projectId, Guid matrixId, Guid costEstimateTemplateId, ManagedDefineListDto managedDefines) : base(projectId)
        {
            // Each of the three values is stored as given, without validation. Guid.Empty is
            // accepted for both ids.
            MatrixId = matrixId;
            // The template id identifies a template inside the matrix given above.
            CostEstimateTemplateId = costEstimateTemplateId;
            // The defines DTO is stored by reference without a copy and may be null.
            ManagedDefines = managedDefines;
        }


        /// <summary>
        /// Matrix id
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// CostEstimateTemplate id
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid CostEstimateTemplateId { get; set; }

        /// <summary>
        /// ManagedDefineListDto
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public ManagedDefineListDto ManagedDefines { get; set; }
    }
}
