/*
 * Progress claim frequencies, numbered explicitly from 1, so no member has the default value 0.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public enum CashFlowScenarioProgressClaimFrequency
    {
        Weekly = 1,
        Monthly = 2,
        Quarterly = 3,
        Biannually = 4,
        Annually = 5,
        Custom = 6
    }



}
