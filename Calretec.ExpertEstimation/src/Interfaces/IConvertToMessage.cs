/*
 * Convert returns an untyped object, so callers must cast it to use it.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IConvertToMessage
    {
        object Convert();
    }
}
