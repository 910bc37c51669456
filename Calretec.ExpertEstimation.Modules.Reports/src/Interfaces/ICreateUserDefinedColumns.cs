/*
 * Adds a user-defined column by name; AddUserDefinedColumnToSubReport calls it on subreport
 * sources.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces;

public interface ICreateUserDefinedColumns
{
    void AddUserDefinedColumn(string userDefinedColumn);
}
