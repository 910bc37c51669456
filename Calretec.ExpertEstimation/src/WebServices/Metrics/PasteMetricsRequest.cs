/*
 * Carries the MetricDto items to paste as one array that defaults to empty; there is no
 * constructor that takes items, so callers set MetricsPasteRequests directly.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Metrics
{
    [DataContract, ProtoBuf.ProtoContract]
    public class PasteMetricsRequest: IRequest, IRequestResponse
    {
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public MetricDto[] MetricsPasteRequests { get; set; } = new MetricDto[0];
    }
}
