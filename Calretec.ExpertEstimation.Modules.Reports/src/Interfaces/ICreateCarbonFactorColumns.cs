/*
 * Adds a carbon factor column by id and name; AddCarbonFactorToSubReport calls it.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces;

public interface ICreateCarbonFactorColumns
{
    void AddCarbonFactorColumn(Guid carbonFactorId, string carbonFactorName);
}
