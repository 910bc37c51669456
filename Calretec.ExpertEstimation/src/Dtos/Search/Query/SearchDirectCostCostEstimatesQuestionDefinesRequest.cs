/*
 * Has no members; its type alone marks the search kind, and SearchRequestBase sends it as tag
 * 10002.
 */
namespace Calretec.ExpertEstimation.Dtos.Search.Query;

using ProtoBuf;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class SearchDirectCostCostEstimatesQuestionDefinesRequest : SearchRequestBase {
}
