/*
 * Scoped request that collects calculated decimals in four Int32-keyed dictionaries, alongside a
 * MaxLineNumber fixed at construction that only the class itself can change.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateLineReferenceValuesClientRequest : ScopedClientRequestBase
{
    public CostEstimateLineReferenceValuesClientRequest(Guid scopeId, Int32 maxLineNumber) :
        base(scopeId)
    {
        MaxLineNumber = maxLineNumber; 
        // All four dictionaries are created empty here, so entries can be added immediately. Their
        // public setters still allow a whole dictionary to be replaced later.
        CalculatedQuantities = new Dictionary<Int32, Decimal>(); 
        CalculatedProductions = new Dictionary<Int32, Decimal>(); 
        CalculatedNumbers = new Dictionary<Int32, Decimal>(); 
        CalculatedResourceQuantities = new Dictionary<Int32, Decimal>();
    }
    
    public Int32 MaxLineNumber { get; private set; }

    public Dictionary<Int32, Decimal> CalculatedQuantities { get; set; }
    
    public Dictionary<Int32, Decimal> CalculatedProductions { get; set; }
    
    public Dictionary<Int32, Decimal> CalculatedNumbers { get; set; }
    
    public Dictionary<Int32, Decimal> CalculatedResourceQuantities { get; set; }
}
