/*
 * Runs a nested provisional-sum check for the project and turns each entry it reports into a
 * message that names a line number.
 */
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
	public class CheckInvalidProvisionalSums : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
	{
		public void Check(CanExportToJobpacCheck check)
		{
			var invalidProvisionalSumsCheck = new InvalidProvisionalSumsCheck(check.ProjectId);
			DomainChecks.Check(invalidProvisionalSumsCheck);
			// A null or empty result means no invalid provisional sums were found, so nothing is
			// added.
			if (invalidProvisionalSumsCheck.InvalidProvisionalSumLineNumbersByItemId.IsNullOrEmpty())
			{
				return;
			}
			var messages = invalidProvisionalSumsCheck.InvalidProvisionalSumLineNumbersByItemId.Select((kvp) => "The Provisional Sum on line {0} is currently indented under a contributing item.".FormatWith(kvp.Value.ToString())).ToArray();
			if (messages.Length != 0)
			{
				check.Messages.AddRange(messages);
			}
		}
	}
}
