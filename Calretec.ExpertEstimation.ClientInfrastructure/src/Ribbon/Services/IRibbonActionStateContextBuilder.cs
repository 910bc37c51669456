/*
 * Builds the ribbon action state context for the view model passed in as its owner.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;

public interface IRibbonActionStateContextBuilder
{
    IRibbonActionStateContext BuildContext(IAmAViewModel owner);
}
