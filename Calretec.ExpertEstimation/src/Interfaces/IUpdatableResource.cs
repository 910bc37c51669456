using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Shared resource mutations. Each bool return reports whether the stored value changed.
    /// </summary>
    public interface IUpdatableResource : IResource
    {
        /// <summary>
        /// Sets the code of the Resource to given value should it differ from the existing value.
        /// </summary>
        /// <param name="code"></param>
        /// <returns>Returns true if code has changed; otherwise returns false.</returns>
        bool SetCode(string code);

        /// <summary>
        /// Sets the description of the Resource to given value should it differ from the existing value.
        /// </summary>
        /// <param name="description"></param>
        /// <returns>Returns true if description has changed; otherwise returns false.</returns>
        bool SetDescription(string description);

        /// <summary>
        /// Unlike most setters here, this takes no project id.
        /// </summary>
        bool SetAutomaticFormula(string formula);

        /// <summary>
        /// Sets the unit of the Resource to given value should it differ from the existing value.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="unit"></param>
        /// <returns>Returns true if unit has changed; otherwise returns false.</returns>
        bool SetUnit(System.Guid projectId, string unit);

        /// <summary>
        /// Returns true only when the state changed.
        /// </summary>
        bool SetState(System.Guid projectId, ResourceState state);

        /// <summary>
        /// Sets the resource type of the Resource to the given value.
        /// E.g. Can be used to change a Base Resource (of any Resource Source) to a Group Resource or vica versa.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="resourceType"></param>
        /// <param name="resourceFolderId"></param>
        /// <returns>Returns true if resource type has changed; otherwise returns false.</returns>
        bool SetResourceTypeId(System.Guid projectId, ResourceType resourceType, System.Guid resourceFolderId);

        /// <summary>
        /// Sets the id of the folder for the Resource to the given value.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="resourceFolderId"></param>
        /// <returns>Returns true if folder id has changed; otherwise returns false.</returns>
        bool SetFolderId(System.Guid projectId, System.Guid resourceFolderId);

        /// <summary>
        /// Sets the source of the Resource to the given value.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="projectSource"></param>
        /// <returns>True if source has changed; otherwise false.</returns>
        bool SetProjectSource(System.Guid projectId, ProjectSource projectSource);

        /// <summary>
        /// Keys are user column ids and values are the cell text. Returns whether any value
        /// changed.
        /// </summary>
        bool UpdateUserColumnValues(System.Guid projectId, Dictionary<System.Guid, string> userColumnValues);
    }
}
