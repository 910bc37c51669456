namespace Calretec.ExpertEstimation.Interfaces
{
    using Calretec.ExpertEstimation.Dtos.ProjectManagement;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Resource interface.
    /// </summary>
    public interface IResource : IReferenceUserDefinedColumns, IResourceForAccumulatingUsage, IShard
    {
        /// <summary>
        /// Gets the code that uniquely identifies the resource.
        /// </summary>
        string Code { get; }

        /// <summary>
        /// Gets the description of the resource.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the state of the resource.
        /// </summary>
        ResourceState State { get; }

        /// <summary>
        /// Gets the automatic formula applied to the rate of a resource.
        /// </summary>
        string AutomaticFormula { get; }

        /// <summary> 
        /// Gets the source of the project resource.
        /// </summary> 
        ProjectSource ProjectSource { get; }
    }
}
