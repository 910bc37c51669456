// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Surrogates;

using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

/// <summary>
/// This is the protobuf-net surrogate for NonWorkingDay: the name and the start and finish dates
/// are fields 1 to 3.
/// </summary>
[ProtoContract]
public class NonWorkingDaySurrogate
{
    [ProtoMember(1)]
    public string Name { get; }

    [ProtoMember(2)]
    public DateTime StartDate { get; }

    [ProtoMember(3)]
    public DateTime FinishDate { get; }

    /// <summary>
    /// With this constructor, Name stays null and both dates stay at DateTime.MinValue until the
    /// serializer reads them.
    /// </summary>
    public NonWorkingDaySurrogate()
    {
    }

    public NonWorkingDaySurrogate(string name, DateTime startDate, DateTime finishDate)
    {
        this.Name = name;
        this.StartDate = startDate;
        this.FinishDate = finishDate;
    }

    /// <summary>
    /// Both conversions map null to null and copy the three values unchanged. Neither one checks
    /// how the start and finish dates relate.
    /// </summary>
    public static implicit operator NonWorkingDaySurrogate(NonWorkingDay value) => value == null
        ? null
        : new NonWorkingDaySurrogate(value.Name, value.StartDate, value.FinishDate);

    public static implicit operator NonWorkingDay(NonWorkingDaySurrogate value) => value == null
        ? null
        : new NonWorkingDay(value.Name, value.StartDate, value.FinishDate);
}
