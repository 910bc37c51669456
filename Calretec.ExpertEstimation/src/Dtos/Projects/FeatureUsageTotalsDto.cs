/*
 * Carries a flat set of per-project feature indicators (mostly booleans, plus three enum settings
 * and three maps keyed by Guid) through protobuf-net and DataContractSerializer. No logic runs
 * here, so whoever fills the instance decides every value. The ProtoMember numbers are the wire
 * tags, so renumbering or reusing one breaks reading data written before the change.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
  [ProtoContract]
  [DataContract]
  public class FeatureUsageTotalsDto
  {
    [ProtoMember(1)]
    [DataMember]
    public bool HasMatrices { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public bool HasSpreadGroups { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public bool HasCodeSets { get; set; }

    [ProtoMember(4)]
    [DataMember]
    public bool HasTakeOffSets { get; set; }

    [ProtoMember(5)]
    [DataMember]
    public bool HasSpreadsheets { get; set; }

    [ProtoMember(6)]
    [DataMember]
    public bool HasResourceCalculationTemplates { get; set; }

    [ProtoMember(7)]
    [DataMember]
    public bool HasDirectScheduleParentChild { get; set; }

    [ProtoMember(8)]
    [DataMember]
    public bool HasOverheadScheduleParentChild { get; set; }

    /// <summary>
    /// protobuf-net writes an enum member as its underlying integer, so renumbering the enum's
    /// values changes how stored messages decode.
    /// </summary>
    [ProtoMember(9)]
    [DataMember]
    public CalculateResourceSellRateMode ResourceSellRateMode { get; set; }

    [ProtoMember(10)]
    [DataMember]
    public bool HasSpreadAllocations { get; set; }
    [ProtoMember(11)]
    [DataMember]
    public bool HasCashFlowScenarios { get; set; }

    [ProtoMember(12)]
    [DataMember]
    public bool HasMetrics { get; set; }

    [ProtoMember(13)]
    [DataMember]
    public bool HasQuotationComparisons { get; set; }

    [ProtoMember(14)]
    [DataMember]
    public bool HasSubcontractorComparisons { get; set; }

    /// <summary>
    /// This flag is set independently of HasResourceCalculationTemplates at tag 6, and nothing here
    /// keeps the two consistent.
    /// </summary>
    [ProtoMember(15)]
    [DataMember]
    public bool HasResourceCalculationTemplatesUsed { get; set; }

    [ProtoMember(16)]
    [DataMember]
    public SpreadCalculationType SpreadCalculationType { get; set; }

    [ProtoMember(17)]
    [DataMember]
    public SpreadAllocationToZeroValueItems SpreadAllocationToZeroValueType { get; set; }

    [ProtoMember(18)]
    [DataMember]
    public bool HasResourceUnitsPerUnit { get; set; }

    /// <summary>
    /// Each of the three maps starts empty, so readers can look up keys without a null check; under
    /// protobuf-net an empty map writes nothing and reads back as the empty initializer.
    /// </summary>
    [ProtoMember(19)]
    [DataMember]
    public Dictionary<Guid, bool> ScheduleItemQuestionDefines { get; set; } = new();

    [ProtoMember(20)]
    [DataMember]
    public Dictionary<Guid, bool> ScheduleItemManagedDefines { get; set; } = new();

    [ProtoMember(21)]
    [DataMember]
    public Dictionary<Guid, bool> GroupResourceQuestionDefinesByResourceId { get; set; } = new();

    [ProtoMember(22)]
    [DataMember]
    public bool IsEscalationEnabled { get; set; }

    [ProtoMember(23)]
    [DataMember]
    public bool HasProjectNote { get; set; }

    [ProtoMember(24)]
    [DataMember]
    public bool HasCarbonProfiles { get; set; }
  }

}
