/*
 * Describes one quantity change for an item: its id, optional previous and new values, and whether
 * prorata applies. The public constructor refuses prorata unless both values are present.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
  [ProtoContract]
  [DataContract]
  public class UpdateQuantityRequestDto
  {
    /// <summary>
    /// Protected parameterless constructor for serializers and subclasses; it skips the prorata
    /// check.
    /// </summary>
    protected UpdateQuantityRequestDto() { }

    public UpdateQuantityRequestDto(Guid id, decimal? previousValue, decimal? newValue, bool applyProrata)
    {
      if (applyProrata)
      {
        // Example: prorata with previous value 10 and new value null throws; without prorata
        // either value may be null.
        if (!previousValue.HasValue || !newValue.HasValue)
        {
          throw new InvalidOperationException("Prorata can only be applied when a previous and new value has been supplied");
        }
      }
      Id = id;
      PreviousValue = previousValue;
      NewValue = newValue;
      ApplyProrata = applyProrata;
    }

    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }
    [ProtoMember(2)]
    [DataMember]
    public decimal? PreviousValue { get; set; }
    [ProtoMember(3)]
    [DataMember]
    public decimal? NewValue { get; set; }
    [ProtoMember(4)]
    [DataMember]
    public bool ApplyProrata { get; set; }
  }
}
