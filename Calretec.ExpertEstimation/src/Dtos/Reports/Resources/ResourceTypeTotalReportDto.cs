/*
 * Pairs a Guid identifier with a decimal value, serializable through DataContract and
 * protobuf-net.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.Resources;

[DataContract]
[ProtoContract]
public class ResourceTypeTotalReportDto
{
    [ProtoMember(1)] [DataMember] public Guid Id { get; set; }
    
    [ProtoMember(2)] [DataMember] public decimal Value { get; set; }
}
