/*
 * Exposes Invoke and BeginInvoke for running an action, in the manner of the WPF dispatcher.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface IDispatcher
    {
        void Invoke(Action action);
        void BeginInvoke(Action action);
    }
}
