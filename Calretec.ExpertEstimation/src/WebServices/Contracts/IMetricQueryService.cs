using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

using Calretec.ExpertEstimation.WebServices.Metrics;
namespace Calretec.ExpertEstimation.WebServices.Contracts
{
  /// <summary>
  /// The metric query web service contract.
  /// </summary>
  [ServiceContract(Name = "MetricQueryService")]
  [ProtoContract]
  public interface IMetricQueryService
  {
    /// <summary>
    /// Getst the metrics associated with the given project.
    /// </summary>
    /// <param name="request">The request details.</param>
    /// <returns>A collection of metrics.</returns>
    /// <remarks>
    /// This is a proto service. All object graphs must be proto serializable. Complex
    /// object types are serialized on the server side as messages so clients
    /// can deserialize data for types that are not in their local version of DTO
    /// assemblies.
    /// </remarks>
    [OperationContract]
    [ProtoBehavior]
    GetMetricsResponse GetMetrics(GetMetricsRequest request);

    /// <summary>
    /// Gets the conflicts of type <see cref="MetricConflict"/> which are associated with a user stoty.
    /// </summary>
    /// <param name="request">The request including the userstory id.</param>
    /// <returns>Returns a list of <see cref="MetricConflict"/>.</returns>
    [OperationContract]
    [ProtoBehavior]
    GetMetricConflictsResponse GetMetricConflicts(GetMetricConflictsRequest request);

    /// <summary>
    /// Gets the clipboard of a metric with all associated items.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>The metric clipboard.</returns>
    /// <remarks>
    /// This is a proto service. All object graphs must be proto serializable. Complex
    /// object types are serialized on the server side as messages so clients
    /// can deserialize data for types that are not in their local version of DTO
    /// assemblies.
    /// </remarks>
    [OperationContract]
    [ProtoBehavior]
    GetMetricClipboardResponse GetMetricClipboardModel(GetMetricClipboardModelsRequest request);
  }
}
