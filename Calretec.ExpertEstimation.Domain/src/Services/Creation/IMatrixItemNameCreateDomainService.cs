/*
 * Generates a matrix item name from a vertical and horizontal position and the existing item
 * names.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IMatrixItemNameCreateDomainService
    {
        string MatrixItemNameGenerator(int vertical, int horizontal, string[] matrixItemNames);
    }
}
