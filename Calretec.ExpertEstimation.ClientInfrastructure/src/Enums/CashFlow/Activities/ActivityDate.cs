/*
 * Names the two ends of an activity's date span: its start or its finish.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.CashFlow.Activities
{
    public enum ActivityDate
    {
        StartDate,
        FinishDate
    }
}
