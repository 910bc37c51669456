/*
 * Chooses one of three templates for a server's online status. The item may be a plain bool, a
 * ServerInfo, or a grid cell whose row is a ServerInfo. A null item, an unknown status or any
 * other item type falls back to the in-progress template.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;

using Calretec.ExpertEstimation.Shell.UI.Models;

namespace Calretec.ExpertEstimation.Shell.UI.Converters
{
    public sealed class ServerOnlineTemplateSelector : DataTemplateSelector
    {
        public DataTemplate OnlineTemplate { get; set; }

        public DataTemplate OfflineTemplate { get; set; }

        public DataTemplate InProgressTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return InProgressTemplate;
            }

            if (item is bool isOnline)
            {
                return isOnline ? OnlineTemplate : OfflineTemplate;
            }

            ServerInfo server = null;

            if (item is ServerInfo serverInfo)
            {
                server = serverInfo;
            }

            // A grid cell whose row is not a ServerInfo leaves server null, so it shows the
            // in-progress template.
            if (item is GridCellData gcd)
            {
                server = gcd.RowData?.Row as ServerInfo;
            }

            if (server?.IsOnline == null)
            {
                return InProgressTemplate;
            }

            return server.IsOnline.Value ? OnlineTemplate : OfflineTemplate;
        }
    }
}
