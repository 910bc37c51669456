/*
 * Builds a ribbon for an owner of any type, given an action state context.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;

public interface IRibbonBuilderService
{
    IRibbonBuilderResult BuildRibbon(object owner, IRibbonActionStateContext ribbonActionStateContext);
}
