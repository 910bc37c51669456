/*
 * Unscoped request with a ParentId set at construction, which afterwards only subclasses can
 * change. Its nullable Depth stays null until assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule
{
    public class ParentAncestryClientRequest : ClientRequestBase
    {
        public ParentAncestryClientRequest(Guid parentId)
        {
            ParentId = parentId;
        }

        public Guid ParentId { get; protected set; }

        public Int32? Depth { get; set; }
    }
}
