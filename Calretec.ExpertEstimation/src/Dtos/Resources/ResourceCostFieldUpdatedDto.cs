/*
 * Carries one resource's cost values after an update: id, base rate, quoted-rate flag, rate
 * adjustment and state. Code sets all five through the constructor.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

/// <summary>
/// SkipConstructor lets protobuf-net create instances without calling the five-argument
/// constructor. It needs this because the class has no parameterless constructor.
/// </summary>
[Serializable, ProtoContract(SkipConstructor = true), DataContract]
public class ResourceCostFieldUpdatedDto
{
    public ResourceCostFieldUpdatedDto(Guid id, decimal baseRate, bool isQuotedRate, decimal rateAdjustment, ResourceState resourceState)
    {
        Id = id;
        BaseRate = baseRate;
        IsQuotedRate = isQuotedRate;
        RateAdjustment = rateAdjustment;
        ResourceState = resourceState;
    }

    [ProtoMember(1), DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2), DataMember]
    public decimal BaseRate { get; set; }

    [ProtoMember(3), DataMember]
    public bool IsQuotedRate { get; set; }

    /// <summary>
    /// Because the setter is private, outside code sets this value only through the constructor.
    /// Both serializers can still fill it when decoding.
    /// </summary>
    [ProtoMember(4), DataMember]
    public decimal RateAdjustment { get; private set; }

    [ProtoMember(5), DataMember]
    public ResourceState ResourceState { get; set; }
}
