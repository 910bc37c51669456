/*
 * A grid that can add one quantity column for each given date and remove those columns again.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime;

public interface IHaveQuantityOverTimeColumns: IHaveAGrid
{
  void CreateQuantityColumns(DateTime[] dates);
  void RemoveQuantityColumns();
}
