namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Resource calculation sheet line interface.
    /// </summary>
    public interface IResourceCalculationSheetLine : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the line number relative to other lines within the resource calculation template.
        /// </summary>
        int LineNumber { get; }

        /// <summary>
        /// Gets the description of the line.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the value of the line if it's not a formula.
        /// </summary>
        decimal? Value { get; }

        /// <summary>
        /// Gets the forumla of the line.
        /// </summary>
        string Formula { get; }
    }
}
