/*
 * Lets a caller ask an implementer to add one anticipated column by name.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces;

public interface ICreateAnticipatedColumns
{
    void AddAnticipatedColumn(string columnName);
}
