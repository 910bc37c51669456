/*
 * Returns whether an operation can run; C# requires the out errorMessage to be assigned on every
 * return path.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Operations
{
    public interface IOperationCanExecuteCheck
    {
        bool CanExecute(out string errorMessage);
    }
}
