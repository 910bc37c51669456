/*
 * Keeps the list of question defines and replaces it wholesale from DTOs, after checking that
 * order numbers and names are unique and that the order numbers include 1 and have a maximum equal
 * to their count.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    public class QuestionDefines : ValueObject, IQuestionDefines
    {
        private readonly List<IQuestionDefine> _defines;

        public QuestionDefines()
        {
            _defines = new List<IQuestionDefine>();
        }

        [JsonConstructor]
        public QuestionDefines(IEnumerable<IQuestionDefine> defines)
        {
            _defines = new List<IQuestionDefine>();

            // A null sequence gives an empty list.
            if (defines != null && defines.Any())
                _defines.AddRange(defines);
        }

        /// <summary>
        /// Serialised under the short name D; the getter hands out the list instance itself, typed
        /// as a sequence.
        /// </summary>
        [JsonProperty("D")]
        public IEnumerable<IQuestionDefine> Defines { get { return _defines; } }

        public void UpdateQuestionDefines(IEnumerable<QuestionDefineDto> defines)
        {
            // All checks run before the clear below, so a duplicate or order failure leaves the
            // current defines in place; null input makes GroupBy throw.
            if (defines.GroupBy(i => i.OrderNumber).Any(i => i.Count() > 1))
                throw new ExpertEstimationException("Cannot set duplicate order number");

            if (defines.GroupBy(i => i.Name).Any(i => i.Count() > 1))
                throw new ExpertEstimationException("Cannot set duplicate define names");

            var orders = defines.Select(i => i.OrderNumber).ToList();

            if (orders.Any())
            {
                if (!orders.Contains(1))
                    throw new ExpertEstimationException("Missing a order number of 1.");
                // For example orders 1, 2, 4 give maximum 4 and count 3 and are rejected; an empty
                // input skips both checks and just clears the list.
                if (!(orders.Max() == orders.Count()))
                    throw new ExpertEstimationException("Order numbers must be sequential.");
            }

            _defines.Clear();

            // Defines are stored sorted by order number whatever order the DTOs came in, each
            // checked again by the QuestionDefine constructor.
            defines.OrderBy(i => i.OrderNumber).ForEach(d =>
                _defines.Add(new QuestionDefine(d.OrderNumber, d.Name, d.Value, d.DefaultValue, d.Question, d.DecimalPlaces, d.MinValue, d.MaxValue)));
        }
    }
}
