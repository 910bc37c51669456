/*
 * Output of a ribbon build: ribbon items and categories, held in collections that can be added to.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;

public interface IRibbonBuilderResult
{
    ICollection<RibbonItem> RibbonItems { get; }
    ICollection<Category> Categories { get; }
}
