/*
 * Defines an abstract base that holds a set of item identifiers, and three subclasses that add
 * nothing but their type. Receivers can tell which kind of change occurred from the concrete type
 * and read ItemIds through the shared base.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public abstract class DirectCostScheduleItemsModelPropertyUpdatedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Only subclasses can call this protected constructor. The set is stored as passed,
        /// without a copy, and null is not rejected.
        /// </summary>
        protected DirectCostScheduleItemsModelPropertyUpdatedClientMessage(ISet<Guid> itemIds)
        {
            ItemIds = itemIds;
        }

        public ISet<Guid> ItemIds { get; }
    }

    public class DirectCostScheduleItemsChangedClientMessage : DirectCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public DirectCostScheduleItemsChangedClientMessage(ISet<Guid> itemIds)
        :   base(itemIds)
        {
        }
    }

    public class DirectCostScheduleItemsParentChangedClientMessage : DirectCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public DirectCostScheduleItemsParentChangedClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }

    public class DirectCostScheduleItemCostEstimateUpdatedClientMessage : DirectCostScheduleItemsModelPropertyUpdatedClientMessage
    {
        public DirectCostScheduleItemCostEstimateUpdatedClientMessage(ISet<Guid> itemIds)
            : base(itemIds)
        {
        }
    }
}
