/*
 * Client-side copy of a project save point. The constructor copies the DTO's id, text, creation
 * time, attachment length and flag, and turns the nested results DTO into a
 * SavePointValuesDataModel through the injected factory. Name and description then change only
 * through the Update methods, which report whether anything changed.
 */
using System;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;

public class ProjectSavePointDataModel
{
    /// <summary>
    /// Callers supply only the DTO. The values factory that the constructor also needs must come
    /// from whatever creates this delegate.
    /// </summary>
    public delegate ProjectSavePointDataModel Factory(ProjectSavePointDto projectSavePoint);

    public ProjectSavePointDataModel(
        SavePointValuesDataModel.Factory savePointDataModelFactory,
        ProjectSavePointDto projectSavePoint
    )
    {
        Id = projectSavePoint.Id;
        Name = projectSavePoint.Name;
        Description = projectSavePoint.Description;
        UtcCreatedDate = projectSavePoint.UtcCreatedDate;
        AttachmentByteLength = projectSavePoint.AttachmentByteLength;
        IncludesPreviousSavePoints = projectSavePoint.IncludesPreviousSavePoints;
        // Results are built through the factory, so the whole results tree is constructed together
        // with the save point.
        Results = savePointDataModelFactory(projectSavePoint.Results);
    }

    public Guid Id { get; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    public DateTimeOffset UtcCreatedDate { get; }
    public SavePointValuesDataModel Results { get; set; }
    public int AttachmentByteLength { get; }
    public bool IncludesPreviousSavePoints { get; set; }

    /// <summary>
    /// Returns false and leaves Name alone when the new value equals the current one under string
    /// ==, which is ordinal and case-sensitive, and null equals null. For example, renaming "Base"
    /// to "base" returns true.
    /// </summary>
    public bool UpdateName(string newName)
    {
        if (Name == newName)
        {
            return false;
        }

        Name = newName;
        return true;
    }

    /// <summary>
    /// Same rule as UpdateName, applied to the description: returns true only when the value
    /// actually changed.
    /// </summary>
    public bool UpdateDescription(string newDescription)
    {
        if (Description == newDescription)
        {
            return false;
        }

        Description = newDescription;
        return true;
    }
}
