
/*
 * Extends the inherited code set and item selection options with one boolean flag whose setter
 * follows the base class pattern of notifying only on a real change.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations
{
    /// <summary>
    /// Code allocation options for resources, adding whether substituted line and resource
    /// descriptions are shown.
    /// </summary>
    public sealed class ResourceCodeAllocationsReportOptions : CodeAllocationsReportOptionsBase
    {
        #region Fields

        /// <summary>
        /// Starts false, so substituted descriptions stay off until the flag is set.
        /// </summary>
        private bool substituteLineResourceDescription;

        #endregion Fields

        #region Properties

        public bool SubstituteLineResourceDescription
        {
            get { return substituteLineResourceDescription; }
            set
            {
                // Setting the current value again returns here and raises no notification.
                if (Equals(substituteLineResourceDescription, value))
                {
                    return;
                }

                substituteLineResourceDescription = value;

                NotifyOfPropertyChange(nameof(SubstituteLineResourceDescription));
            }
        }

        #endregion Properties
    }
}
