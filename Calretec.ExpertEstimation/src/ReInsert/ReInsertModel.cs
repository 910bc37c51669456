/*
 * Abstract root for reinsert payloads. ProtoInclude tag 1 lets protobuf-net write and read a
 * CostScheduleItemReInsertModel through this base type.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ReInsert
{
    [Serializable]
    [DataContract(Namespace = "http://calretec.com.au/ExpertEstimation",
            Name = "ReInsertModel")]
    [ProtoBuf.ProtoContract]
    [ProtoBuf.ProtoInclude(1, typeof(CostScheduleItemReInsertModel))]
    public abstract class ReInsertModel
    {
        protected ReInsertModel()
        {

        }
    }
}
