namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Resource folder interface.
    /// </summary>
    public interface IResourceFolder : IGetPersisted, IIdentifiable, IHaveAParent
    {
        /// <summary>
        /// Gets the folder name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets nullable direct margin percentage.
        /// </summary>
        decimal? DirectMarginPercentage { get; }

        /// <summary>
        /// Gets nullable overhead margin percentage.
        /// </summary>
        decimal? OverheadMarginPercentage { get;  }

        /// <summary>
        /// Gets nullable direct escalation margin percentage.
        /// </summary>
        decimal? DirectEscalationMarginPercentage { get;  }

        /// <summary>
        /// Gets nullable overhead escalation margin percentage.
        /// </summary>
        decimal? OverheadEscalationMarginPercentage { get;  }
    }
}
