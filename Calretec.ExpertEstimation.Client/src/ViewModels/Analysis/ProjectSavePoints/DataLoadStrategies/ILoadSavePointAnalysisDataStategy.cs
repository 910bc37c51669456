/*
 * Each strategy names the SavePointAnalysisDataRow it serves and fills a data view model from a
 * sequence of save point data models.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies;

public interface ILoadSavePointAnalysisDataStategy
{
  SavePointAnalysisDataRow DataType { get; }
  void LoadSavePointData(ProjectSavePointAnalysisDataModelBase dataViewModel, IEnumerable<ProjectSavePointDataModel> savePointDataModels);
}
