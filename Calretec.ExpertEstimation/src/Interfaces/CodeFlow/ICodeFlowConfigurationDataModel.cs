namespace Calretec.ExpertEstimation.Interfaces.CodeFlow
{
    /// <summary>
    /// Cash flow configuration. CodeSetId is still read during automatic migration.
    /// </summary>
    public interface ICodeFlowConfigurationDataModel
    {
        /// <summary>
        /// This property is obsolete. But it is still used in some places in the project where there is auto-migration.
        /// In the desktop version of PE we needed to migrate projects so that any project with a <c>CodeSetId</c> now has
        /// a CashflowScenario added. (Since this cashflow scenario will have had a reference to an exisitng cashflow code set.)
        /// And in the web version (v7.0.7) we need to migrate projects so that any projects which have a CashflowScenario but no code set attached
        /// was previously a cashflow with no code set; In c# terms that would be where the <c>CodeSetId == null</c>
        /// </summary>
        System.Guid? CodeSetId { get; set; }
    }
}
