namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Project Margin interface.
    /// </summary>
    public interface IProjectMarginBase : IHaveIdAndName, IHaveAName, IIdentifiable
    {
        /// <summary>
        /// Gets a value indicating whether or not the project margin is enabled for display.
        /// </summary>
        bool Enabled { get; }

        /// <summary>
        /// Gets the order or precedence of the project margins associated to an project margin being calculated.
        /// </summary>
        int Order { get; }
    }
}
