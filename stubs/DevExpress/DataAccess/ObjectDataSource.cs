// Stands in for DevExpress.DataAccess.ObjectBinding.ObjectDataSource (the DevExpress report designer's
// object data source, not served): names the bound type and member, as the report layouts set it.
using System.ComponentModel;

namespace DevExpress.DataAccess.ObjectBinding
{
    public class ObjectDataSource : Component, ISupportInitialize
    {
        public ObjectDataSource() { }
        public ObjectDataSource(IContainer container) { container?.Add(this); }

        public string Name { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public object Constructor { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
