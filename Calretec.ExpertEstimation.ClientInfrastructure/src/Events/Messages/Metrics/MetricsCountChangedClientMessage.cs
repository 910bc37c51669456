/*
 * Message carrying the metric count after a change, assigned once in the constructor through a
 * private setter.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics
{
    public class MetricsCountChangedClientMessage : ClientMessageBase
    {
        public MetricsCountChangedClientMessage(int count)
        {
            Count = count;
        }
        public int Count { get; private set; }
    }
}
