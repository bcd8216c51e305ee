// Stand-in: the IAppServer interface of the MIDAS (DataSnap) type library, which no registry
// serves. Only the members that KGnMarno implements, written from that class.
using System;

namespace Midas
{
    /// <summary>
    /// Llamadas DataSnap del servidor de aplicaciones.
    /// </summary>
    public interface IAppServer
    {
        Object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        Object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData);
        Object AS_DataRequest(string ProviderName, object Data);
        Object AS_GetProviderNames();
        Object AS_GetParams(string ProviderName, ref object OwnerData);
        Object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
    }
}
