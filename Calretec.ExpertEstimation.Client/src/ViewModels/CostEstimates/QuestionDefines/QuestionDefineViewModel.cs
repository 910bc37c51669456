/*
 * Holds one question define's fields for editing and copies them between the server DTO and the
 * grid. The constructor reads a QuestionDefineDto, ToDto writes one back, and LockScope ties the
 * define to the screen that built it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines
{
    /// <summary>
    /// One question define of a cost estimate: a named value (#Name in formulas) the user answers;
    /// an unanswered question takes its default value.
    /// </summary>
    public class QuestionDefineViewModel : ValidatedModelBase
    {
        /// <summary>
        /// Matches the constructor, so screens can build defines with their own lock scope from
        /// each loaded DTO.
        /// </summary>
        public delegate QuestionDefineViewModel Factory(Guid lockScope, QuestionDefineDto dto);

        public QuestionDefineViewModel(Guid lockScope, QuestionDefineDto dto)
        {
            LockScope = lockScope;
            // With no DTO only LockScope is set: OrderNumber and DefaultValue stay 0 and the rest
            // stay null.
            if (dto == null)
            {
                return;
            }

            OrderNumber = dto.OrderNumber;
            Name = dto.Name;
            Question = dto.Question;
            Value = dto.Value;
            DefaultValue = dto.DefaultValue;
            DecimalPlaces = dto.DecimalPlaces;
            MinValue = dto.MinValue;
            MaxValue = dto.MaxValue;
        }

        public Guid LockScope { get; }

        public int OrderNumber { get; set; }

        /// <summary>
        /// The save action also checks for blank names on its own.
        /// </summary>
        [Required]
        public string Name { get; set; }

        public string Question { get; set; }

        public decimal? Value { get; set; }

        public decimal DefaultValue { get; set; }

        public int? DecimalPlaces { get; set; }

        public decimal? MinValue { get; set; }

        public decimal? MaxValue { get; set; }

        /// <summary>
        /// Copies every field except LockScope, which the DTO does not carry.
        /// </summary>
        public QuestionDefineDto ToDto()
        {
            return new QuestionDefineDto
            {
                OrderNumber = OrderNumber,
                Name = Name,
                Question = Question,
                Value = Value,
                DefaultValue = DefaultValue,
                DecimalPlaces = DecimalPlaces,
                MinValue = MinValue,
                MaxValue = MaxValue
            };
        }
    }
}
