/*
 * Holds an ordered list of question defines. UpdateQuestionDefines validates all incoming DTOs
 * before clearing the list, so a rejected update leaves the previous defines untouched. It then
 * stores new QuestionDefine objects sorted by OrderNumber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuestionDefines;

[ProtoContract(Surrogate = typeof(QuestionDefinesSurrogate))]
public class QuestionDefines : IQuestionDefines
{
    private readonly List<IQuestionDefine> _defines;

    public QuestionDefines()
    {
        _defines = new();
    }

    [JsonConstructor]
    public QuestionDefines(IEnumerable<IQuestionDefine> defines)
    {
        _defines = new();
        if (defines != null && defines.Any())
        {
            _defines.AddRange(defines);
        }
    }


    /// <summary>
    /// Serialized to JSON under the name "D".
    /// </summary>
    [JsonProperty("D")]
    public IEnumerable<IQuestionDefine> Defines => _defines;

    public void UpdateQuestionDefines(IEnumerable<QuestionDefineDto> defines)
    {
        if (defines.GroupBy(i => i.OrderNumber).Any(x => x.Count() > 1))
        {
            throw new ExpertEstimationException("Cannot set duplicate order number");
        }

        // Names are compared with default string equality, which is ordinal and case-sensitive, so
        // "Width" and "width" count as different names.
        if (defines.GroupBy(i => i.Name).Any(x => x.Count() > 1))
        {
            throw new ExpertEstimationException("Cannot set duplicate define names");
        }

        // For example, order numbers 1,2,3 pass; 1,2,4 fail because the maximum of 4 differs from
        // the count of 3; and 2,3 fail because 1 is missing. An empty input skips these checks and
        // clears all defines.
        var orderNumbers = defines.Select(i => i.OrderNumber).ToList();
        if (orderNumbers.Any())
        {
            if (!orderNumbers.Contains(1))
            {
                throw new ExpertEstimationException("Missing a order number of 1.");
            }

            if (orderNumbers.Max() != orderNumbers.Count)
            {
                throw new ExpertEstimationException("Order numbers must be sequential.");
            }
        }

        _defines.Clear();
        defines.OrderBy(i => i.OrderNumber).ForEach(d =>
            _defines.Add(
                new QuestionDefine(d.OrderNumber,
                    d.Name, d.Value, d.DefaultValue, d.Question, d.DecimalPlaces, d.MinValue, d.MaxValue)));
    }
}
