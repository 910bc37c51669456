using Sytarix.VO;

namespace Calretec.ExpertEstimation.Import.Sytarix
{
    public interface IDbServerFactory
    {
        /// <summary>
        /// Gets a DbServer for the generic type.
        /// It must be the calvetro DBF object.
        /// </summary>
        /// <typeparam name="T">
        /// A DBF Object e.g. Calretec.SytarixSchema.Classes.vg_bases
        /// </typeparam>
        global::Sytarix.VO.DbServer Create<T>();
    }
}
