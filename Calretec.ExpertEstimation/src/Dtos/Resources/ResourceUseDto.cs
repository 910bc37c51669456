/*
 * Reports how much of one resource a project uses, the resulting value, and an IsUsed flag.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourceUseDto
{
    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }

    /// <summary>
    /// These amounts are non-nullable, unlike ResourceUseInProjectDto, so missing data arrives as
    /// 0.
    /// </summary>
    [ProtoMember(2)]
    [DataMember]
    public decimal UseInProject { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public decimal ValueInProject { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public bool IsUsed { get; set; }
}
