/*
 * Holds the root of the allocation-value tree for one code set. The constructor creates one
 * CodeCodeAllocationValue per code, parented to this instance and keyed by code Id in CodeUsage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CodeSetCodeAllocationValue : CodeAllocationValueAccumulator
    {
        public ICodeSet CodeSet { get; set; }

        public CodeSetCodeAllocationValue(ICodeSet codeSet)
        {
            CodeSet = codeSet;
            CodeUsage = CodeSet.Items.ToDictionaryWithCapacity(c => c.Id, c => new CodeCodeAllocationValue(c, this));
        }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public Dictionary<Guid, CodeCodeAllocationValue> CodeUsage { get; private set; }

        public void Add(CodeCodeAllocationValue child)
        {
            // Dictionary.Add throws ArgumentException for an Id that is already present. The
            // constructor has already added every code in the set, so only an Id from outside it
            // can be added.
            CodeUsage.Add(child.Id, child);
        }
    }
}
