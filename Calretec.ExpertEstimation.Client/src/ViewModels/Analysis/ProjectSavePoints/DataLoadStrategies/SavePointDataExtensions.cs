/*
 * Maps save points to per-column values: the key comes from each save point's name plus a
 * column-name format resource, and the value comes from the caller's selector.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Project.ProjectSavePoints;
using Calretec.ExpertEstimation.Client.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.ProjectSavePoints.DataLoadStrategies
{
    public static class SavePointDataExtensions
    {
        public static IDictionary<string, T> CreateIndexedData<T>(this IEnumerable<ProjectSavePointDataModel> models, Func<ProjectSavePointDataModel, T> dataFunc)
        {
            // ToDictionary throws on a null or duplicate key, so two save points whose names yield
            // the same key stop the whole load.
            return models.ToDictionary(k => k.Name.GenerateValidFrameworkElementName(Client.Properties.Resources.SavePointAnalysisColumnFrameworkNameFormat), dataFunc);
        }
    }
}
