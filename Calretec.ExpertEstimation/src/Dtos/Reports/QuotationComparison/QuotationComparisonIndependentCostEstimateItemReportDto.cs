/*
 * Groups the independent cost estimate quoter rows under one named comparison. It is immutable
 * after construction and has a private constructor for deserialization.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;

[DataContract]
[ProtoContract]
public class QuotationComparisonIndependentCostEstimateItemReportDto
{
    private QuotationComparisonIndependentCostEstimateItemReportDto()
    {
    }

    public QuotationComparisonIndependentCostEstimateItemReportDto(
        string comparisonName,
        string comparisonDescription,
        IndependentCostEstimateQuoterDto[] quoters)
    {
        ComparisonName = comparisonName;
        ComparisonDescription = comparisonDescription;
        Quoters = quoters;
    }

    [DataMember]
    [ProtoMember(1)]
    public string ComparisonName { get; private set; }

    [DataMember]
    [ProtoMember(2)]
    public string ComparisonDescription { get; private set; }

    /// <summary>
    /// This is empty after deserialization when no quoters are sent, but the public constructor
    /// stores whatever array it receives, including null.
    /// </summary>
    [DataMember]
    [ProtoMember(3)]
    public IndependentCostEstimateQuoterDto[] Quoters { get; private set; } = [];
}
