/*
 * Working state for a ribbon build: the list of action elements, plus maps from each category,
 * page and group enum value to its model. Because these are dictionaries, each enum value has at
 * most one model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;

public interface IRibbonBuildingContext
{
    List<RibbonActionContextElement> Elements { get; }
    Dictionary<RibbonCategory, Category> Categories { get; }
    Dictionary<RibbonPage, Page> Pages { get; }
    Dictionary<RibbonGroup, Group> Groups { get; }
}
