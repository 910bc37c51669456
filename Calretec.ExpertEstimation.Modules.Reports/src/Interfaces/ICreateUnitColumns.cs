/*
 * Adds a column for one unit; AddUnitToSubReport calls it on subreport sources.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces;

public interface ICreateUnitColumns
{
    void AddUnitColumn(string unit);
}
