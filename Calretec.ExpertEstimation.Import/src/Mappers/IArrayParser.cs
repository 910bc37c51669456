/*
 * Contract for a parser that returns the values it reads as an untyped object array.
 */
namespace Calretec.ExpertEstimation.Import.Mappers
{
    public interface IArrayParser
    {
        object[] Parse();
    }
}
