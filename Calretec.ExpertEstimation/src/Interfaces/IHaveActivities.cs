/*
 * Entity holding activities, with Flatten returning them as an IActivity array.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveActivities : IEntity
    {
        IEnumerable<IActivity> Activities { get; }

        IActivity[] Flatten();
    }
}
