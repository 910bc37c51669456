/*
 * Declares MetricCommandService, the command contract for metrics. It adds, removes, re-inserts
 * and pastes metrics, and it updates names, descriptions, minimums, maximums, result types and the
 * calculation sheet. Each operation is a protobuf-serialized request/response call, and the method
 * names are the operation names clients bind to.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "MetricCommandService")]
    [ProtoContract]
    public interface IMetricCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        AddMetricResponse AddMetric(AddMetricRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveMetricsResponse RemoveMetrics(RemoveMetricsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReinsertMetricsResponse ReinsertMetrics(ReinsertMetricsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMetricNamesResponse UpdateMetricNames(UpdateMetricNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMetricDescriptionsResponse UpdateMetricDescriptions(UpdateDescriptionRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMetricMinimumsResponse UpdateMetricMinimums(UpdateMinimumRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMetricMaximumsResponse UpdateMetricMaximums(UpdateMaximumRequest request);

        /// <summary>
        /// The operation name is the plural UpdateMetricResultTypes, while its response type is the
        /// singular UpdateMetricResultTypeResponse.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateMetricResultTypeResponse UpdateMetricResultTypes(UpdateResultTypeRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMetricCalculationSheetResponse UpdateMetricCalculationSheet(UpdateMetricCalculationSheetRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        PasteMetricsResponse PasteMetrics(PasteMetricsRequest request);
    }
}
