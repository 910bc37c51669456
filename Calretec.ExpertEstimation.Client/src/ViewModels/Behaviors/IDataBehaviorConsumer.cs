/*
 * A lock-scoped consumer that, given the ids to refresh, yields Caliburn.Micro IResult steps that
 * load the changed data.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.Behaviors;

public interface IDataBehaviorConsumer: IHaveLockScope
{
  IEnumerable<IResult> LoadDataChanges(Guid[] toRefresh);
}
