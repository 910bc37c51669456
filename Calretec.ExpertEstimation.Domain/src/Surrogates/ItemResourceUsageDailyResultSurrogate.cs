/*
 * Wraps one schedule item's daily resource-usage result for protobuf-net. An empty usage is stored
 * as absent, and on reading, an absent usage builds the result from the schedule item id alone.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
  [ProtoContract]
  public class ItemResourceUsageDailyResultSurrogate
  {
    public ItemResourceUsageDailyResultSurrogate()
    {
    }

    public ItemResourceUsageDailyResultSurrogate(Guid scheduleItemId, ResourceUsageSurrogate resourceUsage)
    {
      this.ScheduleItemId = scheduleItemId;
      this.ResourceUsage = resourceUsage;
    }

    [ProtoMember(1)]
    public Guid ScheduleItemId { get; }

    /// <summary>
    /// Null when the source usage was empty, so no payload is written for field 2.
    /// </summary>
    [ProtoMember(2)]
    public ResourceUsageSurrogate ResourceUsage { get; }

    /// <summary>
    /// Null gives null. An empty ResourceUsage, as judged by IsEmpty, is replaced by null before
    /// conversion, so empty and missing usage are written the same way.
    /// </summary>
    public static implicit operator ItemResourceUsageDailyResultSurrogate(
      ItemResourceUsageDailyResult value)
    {
      if (value == null)
        return null;
      ResourceUsage resourceUsage = value.ResourceUsage.IsEmpty() ? null : value.ResourceUsage;
      return new ItemResourceUsageDailyResultSurrogate(value.ScheduleItemId, (ResourceUsageSurrogate) resourceUsage);
    }

    public static implicit operator ItemResourceUsageDailyResult(
      ItemResourceUsageDailyResultSurrogate value)
    {
      if (value == null)
        return null;
      // The cast to object forces a plain reference check, skipping any == operator defined on
      // ResourceUsageSurrogate. A null usage selects the constructor that takes only
      // ScheduleItemId, so an empty result written out comes back through that constructor.
      return (object) value.ResourceUsage == null
        ? new ItemResourceUsageDailyResult(value.ScheduleItemId)
        : new ItemResourceUsageDailyResult(value.ScheduleItemId, (ResourceUsage) value.ResourceUsage);
    }
  }
}
