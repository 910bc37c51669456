namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Project policy interface.
    /// </summary>
    public interface IProjectPolicy : IGetPersisted
    {
        /// <summary>
        /// Gets the id of the policy definition.
        /// </summary>
        Guid PolicyDefinitionId { get; }

        /// <summary>
        /// Gets the name of the policy.
        /// </summary>
        string PolicyName { get; }
    }
}
