namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    /// <summary>
    /// A question define of a cost estimate: the question asked, its value and its limits.
    /// </summary>
    public interface IQuestionDefineDataModel
    {
        int OrderNumber { get; }
        int? DecimalPlaces { get; }
        string Name { get; }
        string Question { get; }
        decimal DefaultValue { get; }
        decimal? Value { get; }
        decimal? MinValue { get; }
        decimal? MaxValue { get; }
    }
}
