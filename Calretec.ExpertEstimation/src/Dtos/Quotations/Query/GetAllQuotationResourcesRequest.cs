/*
 * Empty request message asking for all quotation resources; with no members, it serializes to
 * nothing.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Quotations.Query
{
    [DataContract]
    [ProtoContract]
    public class GetAllQuotationResourcesRequest : IRequest, IRequestResponse 
    {
    }
}
