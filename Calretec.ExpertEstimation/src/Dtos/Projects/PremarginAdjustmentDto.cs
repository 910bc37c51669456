/*
 * Holds one numbered pre-margin adjustment line with a comment and a decimal amount for each of
 * five cost columns: labour, material, plant, subcontract and other.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class PremarginAdjustmentDto
  {
    [ProtoMember(1)]
    [DataMember]
    public virtual int LineNumber { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public virtual string Comment { get; set; }

    /// <summary>
    /// The five amounts are independent fields; no total is computed here, so any sum is left to
    /// the consumer.
    /// </summary>
    [ProtoMember(3)]
    [DataMember]
    public virtual decimal Labour { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public virtual decimal Material { get; set; }

    [ProtoMember(5)]
    [DataMember]
    public virtual decimal Plant { get; set; }

    [ProtoMember(6)]
    [DataMember]
    public virtual decimal Subcontract { get; set; }

    [ProtoMember(7)]
    [DataMember]
    public virtual decimal Other { get; set; }
  }

}
