/*
 * Empty fact with only the implicit default constructor. The type itself signals a change to the
 * mail settings.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.ServerOptions
{
    public class ServerMailSettingsChanged : IFact
    {
    }
}
