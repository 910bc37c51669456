/*
 * Holds one numbered post-margin adjustment line with a description and a decimal amount.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class PostmarginAdjustmentDto
  {
    /// <summary>
    /// The properties are virtual, so a subclass may override them; the tag numbers stay fixed on
    /// the wire.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public virtual int LineNumber { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public virtual string Description { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public virtual decimal Amount { get; set; }
  }

}
