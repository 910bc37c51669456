using System;


namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public class EditCancelledEventArgs : EventArgs
    {
        /// <summary>
        /// If the event is handled, the UI should show the reason in the grid validation error 
        /// </summary>
        public string Reason { get; private set; }

        /// <summary>
        /// Reason is fixed at construction; only its getter is public.
        /// </summary>
        public EditCancelledEventArgs(string reason)
        {
            Reason = reason;
        }

    }

}
