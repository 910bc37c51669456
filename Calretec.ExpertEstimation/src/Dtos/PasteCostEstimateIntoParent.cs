/*
 * Carries the settings for pasting a cost estimate under a parent: the parent id, an optional
 * quantity flag, a target calculation mode and a replace flag.
 */
using Calretec.ExpertEstimation.Enums;

using ProtoBuf;

using System;
using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.Dtos
{
    [Serializable, ProtoContract, DataContract]
    public class PasteCostEstimateIntoParent
    {
        [ProtoMember(1), DataMember]
        public Guid ParentId { get; set; }

        /// <summary>
        /// Nullable, so the flag can be left unset.
        /// </summary>
        [ProtoMember(2), DataMember]
        public bool? ReflectQuantityChange { get; set; }


        [ProtoMember(3), DataMember]
        public CostEstimateCalculationMode ConvertEstimateToMode { get; set; }
        [ProtoMember(4), DataMember]
        public bool ReplaceExistingCostEstimate { get; set; }
    }
}
