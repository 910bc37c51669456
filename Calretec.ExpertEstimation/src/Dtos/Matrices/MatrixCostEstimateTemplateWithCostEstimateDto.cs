/*
 * Adds the complete copied cost estimate, as a clipboard model, to the template summary, for cases
 * where the estimate itself must travel and not only its line summaries.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for MatrixCostEstimateTemplateDto
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateWithCostEstimateDto : MatrixCostEstimateTemplateDto
    {
        [ProtoMember(1)]
        [DataMember]
        public CostEstimateDetailsClipboardModel CostEstimate { get; set; }
    }
}
