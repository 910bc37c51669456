/*
 * Declares a privilege identified only by its string Name.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IApiPrivilege
    {
        string Name { get; }
    }
}
