/*
 * Immutable question define: order number, name, question text, an optional answered value beside
 * a required default value, and optional decimal places, minimum and maximum. The constructor
 * stores each argument as given, without checking that the value lies within the bounds or that
 * the minimum is below the maximum.
 */
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
    public class QuestionDefineDomainModel : IQuestionDefineDomainModel
    {
      public QuestionDefineDomainModel(int orderNumber,
                                       string name,
                                       string question,
                                       decimal? value,
                                       decimal defaultValue,
                                       int? decimalPlaces,
                                       decimal? minValue,
                                       decimal? maxValue)
      {
         OrderNumber = orderNumber;
         Name = name;
         Question = question;
         Value = value;
         DefaultValue = defaultValue;
         DecimalPlaces = decimalPlaces;
         MinValue = minValue;
         MaxValue = maxValue;
      }

      public int OrderNumber { get; }

      public string Name { get; }

      public string Question { get; }

      public decimal? Value { get; }
      public decimal DefaultValue { get; }

      public int? DecimalPlaces { get; }
      public decimal? MinValue { get; }
      public decimal? MaxValue { get; }
   }
}
