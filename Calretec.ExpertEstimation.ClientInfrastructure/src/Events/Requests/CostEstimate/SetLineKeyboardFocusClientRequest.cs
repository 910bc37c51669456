/*
 * Generic scoped request holding an item of type T given at construction, plus a VisibleRowIndex
 * that reads 0 until assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class SetLineKeyboardFocusClientRequest<T> : ScopedClientRequestBase
    {
        public SetLineKeyboardFocusClientRequest(Guid scopeId, T item) : 
            base(scopeId)
        {
            Item = item;
        }
        
        public T Item { get; set; }
        
        public Int32 VisibleRowIndex { get; set; }
    }
}
