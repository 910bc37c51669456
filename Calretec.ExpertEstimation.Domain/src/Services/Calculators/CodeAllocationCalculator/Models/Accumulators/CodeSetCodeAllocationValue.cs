/*
 * Top of the accumulator chain: built without a parent, it creates one code accumulator per item
 * of the code set, keyed by code id and parented to itself, so every code's totals also sum here.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    public class CodeSetCodeAllocationValue : CodeAllocationValueAccumulator, ICodeSetCodeAllocationValue
    {
        public ICodeSet CodeSet { get; }

        public CodeSetCodeAllocationValue(ICodeSet codeSet)
        {
            CodeSet = codeSet;

            CodeUsage = CodeSet.Items.ToDictionaryWithCapacity(c => c.Id, c => (ICodeCodeAllocationValue)new CodeCodeAllocationValue(c, this));
        }

        public Dictionary<Guid, ICodeCodeAllocationValue> CodeUsage { get; }
    }
}
