using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Models
{
    /// <summary>
    /// Column definition whose Reference is meant for formula migration only.
    /// </summary>
    public interface IUserDefinedColumn : IEntity, IIdentifiable
    {
        string Description { get; }

        string Name { get; }

        /// <summary>
        /// This field was added to enable migration of formulas using .Net Frameworks TakeOff functionality (which may/should begin to be used
        /// in ProEst as well as OLST). But this should only be used when migrating formulas in this manner.
        /// </summary>
        string Reference { get; }
    }
}
