/*
 * Converts question defines into DTOs. The list overload sends each define through the
 * single-define overload and keeps their order. The single overload copies the name, order number,
 * question text, value, default, decimal places and the minimum and maximum bounds.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class QuestionDefineDtoDomainService : DomainService, IQuestionDefineDtoDomainService
    {
        /// <summary>
        /// A null Defines collection makes Select throw an ArgumentNullException, and null entries
        /// in it fail inside the single-define overload.
        /// </summary>
        public QuestionDefineListDto ToDto(IQuestionDefines defines)
        {
            return new QuestionDefineListDto
            {
                QuestionDefines = defines.Defines.Select(ToDto).ToList()
            };
        }

        public QuestionDefineDto ToDto(IQuestionDefine define)
        {
            return new QuestionDefineDto
            {
                Name = define.Name,
                OrderNumber = define.OrderNumber,
                Question = define.Question,
                Value = define.Value,
                DefaultValue = define.DefaultValue,
                DecimalPlaces = define.DecimalPlaces,
                MinValue = define.MinValue,
                MaxValue = define.MaxValue
            };
        }
    }
}
