using System;
using System.Runtime.InteropServices;

namespace KGnMarnoBD
{
	/// <summary>
	/// Contratos (interfaces)
	/// </summary>
	[ComVisible(true)]
    [Guid("DF8E77FE-456B-4A11-B187-C0D4A1273399")]
    public interface IKGnMarno
    {
        /// <summary>
        /// Stores the server and port and opens a new channel. It must be called before any
        /// other member.
        /// </summary>
        void Set_Appserver(String pStServidor, String pStPuerto );
        /// <summary>
        /// Returns 0 on success. A timeout returns -1, with its message in p_txtError.
        /// </summary>
        Int32 ProgramLogin(Object p_data_in, out Object p_data_out, out String p_txtError);

        /// <summary>
        /// A Null payload is sent as { "" }.
        /// </summary>
        Int32 Generic(Object pDataIN, out Object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(String pStCodProg);
        void BuscarPathProgramaArreglo(Object pArrPrograma, String pStParams, String pStTipUsua, String pStCodUsua, out Object pDataOUT);
        Int32 GenerarRMT(Object pDataIN);
        void AsignaEmpresa(Object pDataIN);
        Int32 EjecutarSQL(Object pDataIN, out Object pDataOUT, out string pStError);
    }
}
