/*
 * Unscoped request about the children of the ParentId given at construction, which only subclasses
 * can reassign. The constructor clears MustBeHandled.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule
{
    public class ChildExistClientRequest : ClientRequestBase
    {
        private Boolean _hasChildren;
        
        public ChildExistClientRequest(Guid parentId)
        {
            ParentId = parentId;
            MustBeHandled = false;
        }

        public Guid ParentId { get; protected set; }
        
        public Boolean HasChildren
        {
            get
            {
                return _hasChildren;
            }
            
            set
            {
                _hasChildren = value;
                // Assigning true marks the request handled. A later false resets HasChildren but
                // leaves IsHandled true.
                if(value)
                {
                    IsHandled = true;
                }
            }
        }
    }
}
