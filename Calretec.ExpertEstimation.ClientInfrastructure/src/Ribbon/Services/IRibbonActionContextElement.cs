/*
 * Pairs ribbon action metadata with a settable action instance and a read-only top-level flag.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;

public interface IRibbonActionContextElement : IRibbonActionMetadata
{
    IRibbonAction RibbonAction { get; set; }
    bool IsTopLevelAction { get; }
}
