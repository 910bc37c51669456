/*
 * Declares one parameterless Load method for loading dynamic children during a build.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;

public interface ILoadDynamicChildrenOnBuild
{
    void Load();
}
