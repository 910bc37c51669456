/*
 * Shared base for the delete and remove responses registered in its ProtoInclude attributes. It
 * carries the reasons a delete was rejected and an optional undoable operation id, and it derives
 * success from the reasons list. Each ProtoInclude lets protobuf-net write and read a concrete
 * response through this base type. The tag numbers 100 to 115 identify the subtype on the wire.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
  [ProtoContract]
  [DataContract]
  [ProtoInclude(100, typeof(Resource.DeleteFolderResponse))]
  [ProtoInclude(101, typeof(Matrices.DeleteMatrixItemsResponse))]
  [ProtoInclude(102, typeof(QuotationComparison.DeleteQuotationComparisonsResponse))]
  [ProtoInclude(103, typeof(Resource.DeleteResourcesResponse))]
  [ProtoInclude(104, typeof(Cashflow.DeleteScenariosResponse))]
  [ProtoInclude(105, typeof(Resource.RecursiveDeleteResourcesResponse))]
  [ProtoInclude(106, typeof(CodeSet.RemoveCodeSetsResponse))]
  [ProtoInclude(107, typeof(Code.RemoveCodesResponse))]
  [ProtoInclude(108, typeof(DirectCostSchedule.RemoveDirectScheduleItemsResponse))]
  [ProtoInclude(109, typeof(SpreadGroup.RemoveGroupsResponse))]
  [ProtoInclude(110, typeof(Matrices.RemoveMatricesResponse))]
  [ProtoInclude(111, typeof(OverheadCostSchedule.RemoveOverheadScheduleItemsResponse))]
  [ProtoInclude(112, typeof(QuotationComparison.RemoveQuotersResponse))]
  [ProtoInclude(113, typeof(ResourceCalculationTemplate.RemoveResourceCalculationTemplatesResponse))]
  [ProtoInclude(114, typeof(TakeOffSets.RemoveTakeOffSetsResponse))]
  [ProtoInclude(115, typeof(CarbonProfiles.RemoveCarbonProfileResponse))]
  public abstract class DeleteResponse : IResponse
  {
    /// <summary>
    /// Numbered 1001 and 1002 so the base fields stay clear of the low numbers subclasses use, such
    /// as field 1 in RemoveGroupsResponse.
    /// </summary>
    [ProtoMember(1001)]
    [DataMember]
    public List<string> ReasonsWhyDeleteWasRejected { get; set; } = new List<string>();
    /// <summary>
    /// Not serialized; a null or empty list means success, so a list holding one reason makes
    /// Success false.
    /// </summary>
    [ProtoIgnore]
    public bool Success => ReasonsWhyDeleteWasRejected.IsNullOrEmpty();
    /// <summary>
    /// Nullable; null when the response reports no undoable operation.
    /// </summary>
    [ProtoMember(1002)]
    [DataMember]
    public Guid? UndoableOperationId { get; set; }
  }
}
