/*
 * Bundles a whole cost estimate for serialization: its lines, calculation mode, what the estimate
 * represents, and the question and managed defines.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ReInsert
{
    [DataContract(Name = "CostEstimateReInsert", Namespace = "http://calretec.com.au/ExpertEstimation")]
    [Serializable, ProtoContract]
    public class CostEstimateReInsertModel
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the array instead of appending incoming items
        /// to the initializer's empty one; the empty default keeps a freshly constructed model free
        /// of null arrays.
        /// </summary>
        [DataMember, ProtoMember(1,OverwriteList = true)]
        public CostEstimateLineReInsertModel[] Lines { get; set; } = Array.Empty<CostEstimateLineReInsertModel>();
        
        [DataMember, ProtoMember(2)]
        public CostEstimateCalculationMode Mode { get; set; }
        
        [DataMember, ProtoMember(3)]
        public EstimateRepresents EstimateRepresents { get; set; }

        [DataMember, ProtoMember(4, OverwriteList = true)]
        public QuestionDefineReInsertModel[] QuestionDefines { get; set; }= Array.Empty<QuestionDefineReInsertModel>();
        
        [DataMember, ProtoMember(5, OverwriteList = true)]
        public ManagedDefineReInsertModel[] ManagedDefines { get; set; } = Array.Empty<ManagedDefineReInsertModel>();

        public CostEstimateReInsertModel()
        {
        }

        /// <summary>
        /// Stores the three arrays by reference without copying or null checks, so a null argument
        /// replaces the empty default with null and later changes to the caller's array show
        /// through.
        /// </summary>
        public CostEstimateReInsertModel(
            CostEstimateCalculationMode mode,
            EstimateRepresents estimateRepresents, 
            CostEstimateLineReInsertModel[] costEstimateLineReinsertModels, 
            QuestionDefineReInsertModel[] questionDefineReInsertModels, 
            ManagedDefineReInsertModel[] managedDefineReinsertModels
            )
        {
            this.Mode = mode;
            this.EstimateRepresents = estimateRepresents;
            this.Lines = costEstimateLineReinsertModels;
            this.QuestionDefines = questionDefineReInsertModels;
            this.ManagedDefines = managedDefineReinsertModels;
        }
    }
}
