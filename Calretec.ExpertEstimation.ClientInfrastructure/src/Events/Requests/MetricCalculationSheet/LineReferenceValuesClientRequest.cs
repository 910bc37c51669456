/*
 * Scoped request gathering per-line results in four Int32-keyed dictionaries, next to a
 * MaxLineNumber fixed at construction.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.MetricCalculationSheet
{
    public class LineReferenceValuesClientRequest : ScopedClientRequestBase
    {
        public LineReferenceValuesClientRequest(Guid scopeId, Int32 maxLineNumber) :
            base(scopeId)
        {
            MaxLineNumber = maxLineNumber;
        }
        
        public Int32 MaxLineNumber { get; private set; }
        /// <summary>
        /// These dictionaries are get-only and built by initialisers, so they are never null and
        /// can only be filled, not swapped. ResourceUsages holds strings where the other three hold
        /// decimals.
        /// </summary>
        public Dictionary<Int32, Decimal> CalculatedResults { get; } = new Dictionary<Int32, Decimal>();
        
        public Dictionary<Int32, Decimal> CalculatedTotals { get; } = new Dictionary<Int32, Decimal>();
        
        public Dictionary<Int32, Decimal> CalculatedValues { get; } = new Dictionary<Int32, Decimal>();
        
        public Dictionary<Int32, String> ResourceUsages { get; } = new Dictionary<int, String>();
    }
}
