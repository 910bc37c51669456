/*
 * Declares the read side of quotation comparisons as a WCF contract named QuotationQueryService.
 * Its single operation has a request and a response that protobuf-net serializes.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Quotations.Query;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts {
    [ServiceContract(Name = "QuotationQueryService")]
    [ProtoContract]
    public interface IQuotationQueryService {
        [OperationContract]
        [ProtoBehavior]
        GetAllQuotationsComparisonsResponse GetAllQuotationsComparisons(GetAllQuotationsComparisonsRequest request);
    }
}
