namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Project Folder entity interface.
    /// </summary>
    public interface IProjectFolder : IHaveAParent, IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets or sets full folder name.
        /// </summary>
        string Name { get; set; }
    }
}
