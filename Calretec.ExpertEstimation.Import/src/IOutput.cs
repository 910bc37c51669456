/*
 * Takes messages, with normal output and errors written through separate calls.
 */
namespace Calretec.ExpertEstimation.Import
{
    public interface IOutput
    {
        void WriteOutput(string message);
        void WriteError(string message);
    }
}
