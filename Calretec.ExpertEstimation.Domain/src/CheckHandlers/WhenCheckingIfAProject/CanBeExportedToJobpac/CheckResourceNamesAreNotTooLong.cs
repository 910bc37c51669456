/*
 * Adds one message if any resource in the project's resource schedule has a name longer than the
 * limit after trimming; resources of every type are checked.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
	public class CheckResourceNamesAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
    {
		private readonly IResourceScheduleRepository _resourceScheduleRepository;

		/// <summary>
		/// Limit in characters, measured on the trimmed name.
		/// </summary>
		private const int MaxLength = 25;
		
		public CheckResourceNamesAreNotTooLong(IResourceScheduleRepository resourceScheduleRepository)
		{
			_resourceScheduleRepository = resourceScheduleRepository;
		}
		
		public void Check(CanExportToJobpacCheck check)
		{
			var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);
			// Trimming first means surrounding whitespace is not counted, so a 25-character name
			// with two trailing spaces passes while a 26-character name fails.
			var invalidResourceNames = resourceSchedule.ItemsById.Values.Where(r => r.Name.Trim().Length > MaxLength);
			// One message covers every over-long name, however many there are.
			if (invalidResourceNames.Any())
			{
				check.Messages.Add($"Resource names must have a length of {MaxLength} characters or less.");
			}
		}
	}
}
