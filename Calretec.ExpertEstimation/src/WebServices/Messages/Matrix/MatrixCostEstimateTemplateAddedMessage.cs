using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix
{
    /// <summary>
    /// Message for Notifications about added cost estimate templates
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class MatrixCostEstimateTemplateAddedMessage : ProjectScopedMessage
    {
        /// <summary>
        ///  This message was created in non project context 
        /// </summary>
        public MatrixCostEstimateTemplateAddedMessage() : base(Guid.Empty)
        {
            // Do nothing
        }

        /// <summary>
        /// Constructor for Project context
        /// </summary>
        public MatrixCostEstimateTemplateAddedMessage(Guid projectId) : base(projectId)
        {
            // This sets the same empty dictionary that the property initializer already created,
            // so the result is an empty dictionary either way. Callers fill MatrixNameByMatrixId
            // and AddedTemplates after construction. A matrix id in AddedTemplates is expected to
            // have a matching name entry.
            MatrixNameByMatrixId = new Dictionary<Guid, string>();
        }

        /// <summary>
        /// Matrix names by matrix ids
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> MatrixNameByMatrixId { get; set; } = new Dictionary<Guid, string>();

        /// <summary>
        /// Templates added
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList= true)]
        public List<AddedTemplates> AddedTemplates { get; set; } = new List<AddedTemplates>();
    }

    /// <summary>
    /// Temmplate added data
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class AddedTemplates
    {
        /// <summary>
        /// Matrix id
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid MatrixId { get; set; }

        /// <summary>
        /// Templates added
        /// </summary>
        [DataMember]
        [ProtoMember(2, OverwriteList = true)]
        public List<MatrixCostEstimateTemplateDto> Templates { get; set; } = new List<MatrixCostEstimateTemplateDto>();

    }
}
