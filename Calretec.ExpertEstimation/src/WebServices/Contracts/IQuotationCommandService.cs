/*
 * Declares the WCF command contract for quotation comparisons and their quoters. Each operation
 * takes one request message and returns one matching response message. Every operation is marked
 * so that protobuf-net, not the default data contract serializer, writes its messages. The
 * contract is published as QuotationCommandService, so clients bind to that name and not to the
 * interface name.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using ProtoBuf;
using ProtoBuf.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts {
    /// <summary>
    /// Proxies and metadata see this Name, not the interface name. Renaming the interface alone
    /// leaves the wire contract as it is, but changing this string breaks existing clients.
    /// </summary>
    [ServiceContract(Name = "QuotationCommandService")]
    [ProtoContract]
    public interface IQuotationCommandService {
        /// <summary>
        /// ProtoBehavior applies to one operation at a time. A new operation needs it to get
        /// protobuf-net serialization; without it, that operation uses WCF's default serializer.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        CreateQuotationComparisonResponse CreateQuotationComparison(CreateQuotationComparisonRequest request);

        [OperationContract]
        [ProtoBehavior]
        DeleteQuotationComparisonsResponse DeleteQuotationComparisons(DeleteQuotationComparisonsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReinsertQuotationComparisonsResponse ReInsertQuotationComparisons(ReinsertQuotationComparisonsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateQuotationComparisonNameResponse UpdateQuotationComparisonName(UpdateQuotationComparisonNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateQuotationComparisonDescriptionResponse UpdateQuotationComparisonDescription(UpdateQuotationComparisonDescriptionRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateQuotationComparisonsFieldsResponse UpdateQuotationComparisonFields(UpdateQuotationComparisonsFieldsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateQuotationResourcesResponse UpdateQuotationResources(UpdateQuotationResourcesRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        UpdateQuotationComparisonQuoteDetailsResponse UpdateQuotationComparisonQuoteDetails(UpdateQuotationComparisonQuoteDetails request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSelectedQuoterResponse UpdateSelectedQuoter(UpdateSelectedQuoterRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSelectedQuoterConfirmedResponse UpdateSelectedQuoterConfirmed(UpdateSelectedQuoterConfirmedRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        AddQuoterResponse AddQuoter(AddQuoterRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveQuotersResponse RemoveQuoters(RemoveQuotersRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReinsertQuotersResponse ReinsertQuoters(ReinsertQuotersRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateQuoterFieldsResponse UpdateQuoterFields(UpdateQuoterFieldsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateQuoterNameResponse UpdateQuoterName(UpdateQuoterNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateQuoterNotesResponse UpdateQuoterNotes(UpdateQuoterNotesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateQuoterFactorResponse UpdateQuoterFactor(UpdateQuoterFactorRequest request);

        [OperationContract]
        [ProtoBehavior]
        AutoCreateResourceResponse AutoCreateResource(AutoCreateResourceRequest request);

        [OperationContract]
        [ProtoBehavior]
        CloneQuoterResponse CloneQuoter(CloneQuoterRequest request);
    }
}
