/*
 * One numbered period ending on a date, with totals and accrued amounts per resource type, plus
 * total cost, income and period delta.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
	public interface ICashFlowPeriodResultViewModel
	{
		int PeriodNumber { get; }
		DateTime PeriodEndDate { get; }
		decimal TotalLabour { get;  }
		decimal TotalMaterial { get; }
		decimal TotalPlant { get;  }
		decimal TotalSubcontract { get; }
		decimal TotalOther { get; }
		decimal AccruedLabour { get;  }
		decimal AccruedMaterial { get; }
		decimal AccruedPlant { get;  }
		decimal AccruedSubcontract { get; }
		decimal AccruedOther { get; }
		decimal TotalCost { get; }
		decimal TotalIncome { get; }
		decimal PeriodDelta { get; }
		/// <summary>
		/// The only settable member here, so the running total can be assigned later.
		/// </summary>
		decimal CumulativeTotal { get; set; }
	}
}
