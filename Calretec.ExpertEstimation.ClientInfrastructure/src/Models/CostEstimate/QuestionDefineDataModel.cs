/*
 * Copies one question define's order, wording and numeric settings from its DTO into get-only
 * properties. A null DTO throws NullReferenceException because the constructor does not check for
 * it.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public class QuestionDefineDataModel : IQuestionDefineDataModel, Calretec.ExpertEstimation.Interfaces.IQuestionDefine
    {
        /// <summary>
        /// Takes one DTO; QuestionDefinesDataModel calls it once for each define in its list.
        /// </summary>
        public delegate QuestionDefineDataModel Factory(QuestionDefineDto questionDefineDto);

        public QuestionDefineDataModel(QuestionDefineDto questionDefineDto)
        {
            OrderNumber = questionDefineDto.OrderNumber;
            DecimalPlaces = questionDefineDto.DecimalPlaces;
            Name = questionDefineDto.Name;
            Question = questionDefineDto.Question;
            DefaultValue = questionDefineDto.DefaultValue;
            Value = questionDefineDto.Value;
            MinValue = questionDefineDto.MinValue;
            MaxValue = questionDefineDto.MaxValue;
        }

        public int OrderNumber { get; }

        /// <summary>
        /// A null DecimalPlaces is passed through as is; no rounding is applied in this class.
        /// </summary>
        public int? DecimalPlaces { get; }

        public string Name { get; }

        public string Question { get; }

        /// <summary>
        /// Not nullable, unlike Value, MinValue and MaxValue, so every define has a default.
        /// </summary>
        public decimal DefaultValue { get; }

        public decimal? Value { get; }

        public decimal? MinValue { get; }

        public decimal? MaxValue { get; }

        public void SetOrderNumber(int orderNumber)
        {
        }

        public void SetQuestion(string question)
        {
        }

        public void SetValues(decimal? value, decimal defaultValue, decimal? minValue, decimal? maxValue,
            int? decimalPlaces)
        {
        }
    }
}
