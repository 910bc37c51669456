/*
 * Has no members; its type marks the search, and SearchRequestBase tags it 10025.
 */
namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class SearchProjectSummaryRiskAndOpportunitiesRequest : SearchRequestBase {
}
