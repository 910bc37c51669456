using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
  /// <summary>
  /// The overhead cost schedule query web service contract.
  /// </summary>
  [ServiceContract(Name = "OverheadCostScheduleQuery")]
  [ProtoContract]
  public interface IOverheadCostScheduleQueryService
  {
    /// <summary>
    /// Gets a cost schedule for the definition identifier.
    /// </summary>
    /// <param name="request">The request containing a cost schedule definition identifier.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetOverheadCostScheduleResponse GetOverheadCostSchedule(GetOverheadCostScheduleRequest request);


    /// <summary>
    /// Gets a cost schedule for the definition identifier from another project
    /// </summary>
    /// <param name="request">The request containing a cost schedule definition identifier and the project identifier the cost schedule is located in.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetOverheadCostScheduleFromExternalProjectResponse GetOverheadCostScheduleFromExternalProject(GetOverheadCostScheduleFromExternalProjectRequest request);


    /// <summary>
    /// Gets a cost schedule children for the definition identifier.
    /// </summary>
    /// <param name="request">The request containing a cost schedule definition identifier.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetOverheadCostScheduleChildrenResponse GetOverheadCostScheduleChildren(GetOverheadCostScheduleChildrenRequest request);


    /// <summary>
    /// Gets a cost schedule results for the definition identifier.
    /// </summary>
    /// <param name="request">The request containing a cost schedule definition identifier.</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetOverheadCostScheduleResultsResponse GetOverheadCostScheduleResults(GetOverheadCostScheduleResultsRequest request);


    /// <summary>
    /// Gets a cost schedule items for clipboard.
    /// </summary>
    /// <param name="request">The request containing a item ids and project id.</param>
    /// <returns>GetOverheadCostScheduleItemsForClipboardResponse</returns>
    [OperationContract]
    [ProtoBehavior]
    GetOverheadCostScheduleItemsForClipboardResponse GetScheduleItemsForClipboard(GetOverheadCostScheduleItemsForClipboardRequest request);

    /// <summary>
    /// Gets a cost schedule items from a different project for clipboard.
    /// </summary>
    /// <param name="request">The request containing a item ids and project id.</param>
    /// <returns>GetOverheadCostScheduleItemsForExternalProjectForClipboardResponse</returns>
    [OperationContract]
    [ProtoBehavior]
    GetOverheadCostScheduleItemsForExternalProjectForClipboardResponse GetScheduleItemsForExternalProjectForClipboard(GetOverheadCostScheduleItemsForExternalProjectForClipboardRequest request);

    /// <summary>
    /// Gets the number of cost schedule items in project
    /// </summary>
    /// <param name="request">request with project id</param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetOverheadCostScheduleItemCountForProjectResponse GetScheduleItemCountForProject(GetOverheadCostScheduleItemCountForProjectRequest request);
  }
}
