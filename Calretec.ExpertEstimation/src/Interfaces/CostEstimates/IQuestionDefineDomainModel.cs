/*
 * A numbered question define with an optional answer, a default value, optional decimal places and
 * optional lower and upper bounds.
 */
namespace Calretec.ExpertEstimation.Interfaces.CostEstimates
{
    public interface IQuestionDefineDomainModel
    {
        int OrderNumber { get; }
        string Name { get; }
        string Question { get; }

        decimal? Value { get; }
        decimal DefaultValue { get; }
        int? DecimalPlaces { get; }

        decimal? MinValue { get; }
        decimal? MaxValue { get; }
    }
}
