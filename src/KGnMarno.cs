using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KGnMarnoBD.ServiceReference;
using KactusDiscovery;

namespace KGnMarnoBD
{
	/// <summary>
	/// Enlace a los metodos que estan en net tcp por wcf y contratos (interfaces)
	/// </summary>
	[ComVisible(true)]
    [Guid("A4AF2514-CA95-4C50-B51F-8CBBDBA3482E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("KGnMarnoBD.KGnMarno")]
    public class KGnMarno : IKGnMarno, Midas.IAppServer, IDisposable
    {
        //ATRIBUTOS valores que servira de intercambio entre entorno vb y metodos dotnet
        private IKGnMarnoWCF com;
        /// <summary>
        /// The g_data_in
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// The g_data_out
        /// </summary>
        private object g_data_out;
        /// <summary>
        /// The g_ txterror
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// El servidor de aplicaciones
        /// </summary>
        private string g_servidor;
        /// <summary>
        /// El puerto del servidor de aplicaciones
        /// </summary>
        private string g_puerto;
        // - COMPLIANCE WITH DATASNAP -------------------------------------------------
        /// <summary>
        /// The message
        /// </summary>
        String Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        /// <summary>
        /// Initializes a new instance of the <see cref="KGnMarno"/> class.
        /// </summary>
        public KGnMarno()
        {
        }

        /// <summary>
        /// As the apply updates.
        /// </summary>
        /// <param name="ProviderName">Name of the provider.</param>
        /// <param name="Delta">The delta.</param>
        /// <param name="MaxErrors">The maximum errors.</param>
        /// <param name="ErrorCount">The error count.</param>
        /// <param name="OwnerData">The owner data.</param>
        /// <returns>System.Object.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">
        /// </exception>
        public Object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            // A lost connection gets one reconnect and one retry. If the retry also fails, that
            // exception is raised from inside the catch block, so it reaches the caller as is and
            // is not wrapped in a COMException.
            try
            {
                var rta = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result becomes DBNull so the COM client receives a Null variant and not
                // an empty object reference.
                return rta ?? DBNull.Value;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                var rta = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return rta ?? DBNull.Value;
            }
            catch (System.TimeoutException t)
            {
                // A timeout reports the fixed inactivity message plus the exception type, and the
                // service's own text is dropped.
                throw new COMException(t.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                // This catch also sees a null com when the channel was never created, so calling
                // before Set_Appserver surfaces as a wrapped NullReferenceException.
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// As the get records.
        /// </summary>
        /// <param name="ProviderName">Name of the provider.</param>
        /// <param name="Count">The count.</param>
        /// <param name="RecsOut">The recs out.</param>
        /// <param name="Options">The options.</param>
        /// <param name="CommandText">The command text.</param>
        /// <param name="Params">The parameters.</param>
        /// <param name="OwnerData">The owner data.</param>
        /// <returns>System.Object.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public Object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // The contract cannot take a null command text, so null is sent as an empty string.
            if (CommandText == null) CommandText = "";
            // DBNull is swapped for an empty string before wrapping, so a Null from the client
            // travels as a one-element array holding "".
            if (Params is DBNull) Params = "";
            object[] parametros;
            // The contract takes object[], so any single value is wrapped. For example, 5 becomes
            // new object[] { 5 }.
            if ((Params is object[]) && !(Params is System.DBNull))
                parametros = (object[])Params;
            else
            {
                parametros = new object[1];
                parametros[0] = Params;
            }
            try
            {
                // parametros is passed by ref, but what comes back is not copied into Params.
                var rta = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);
                // Params always comes back to the caller as an empty string once the call
                // succeeds, on both the first try and the retry.
                Params = "";
                return rta;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                var rta = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);
                Params = "";
                return rta;
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + Message);
			}
			catch (Exception ex)
			{
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
			
        }
        /// <summary>
        /// As the data request.
        /// </summary>
        /// <param name="ProviderName">Name of the provider.</param>
        /// <param name="Data">The data.</param>
        /// <returns>System.Object.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public Object AS_DataRequest(string ProviderName, object Data)
        {
            object[] datosIn;
            // Only DBNull gets the fallback. Any other value that is not an object[] fails the
            // cast outside the try and reaches the caller as an InvalidCastException, not a
            // COMException.
            if (!(Data is DBNull))
                datosIn = (object[])Data;
            else
            {
                // Null from the client becomes a one-element array holding "", which matches the
                // convention used in AS_GetRecords.
                datosIn = new object[1];
                datosIn[0] = "";
            }
            try
            {//AS_DataRequest
                return com.AS_DataRequest(ProviderName, datosIn);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // The same datosIn is sent again after reconnecting, because it was built before
                // the first attempt.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, datosIn);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + Message);
			}
			catch (Exception ex)
			{
				throw new COMException(ex.GetType().FullName + ex.Message);
			}
			
        }
        /// <summary>
        /// As the get provider names.
        /// </summary>
        /// <returns>System.Object.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public Object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// As the get parameters.
        /// </summary>
        /// <param name="ProviderName">Name of the provider.</param>
        /// <param name="OwnerData">The owner data.</param>
        /// <returns>System.Object.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public Object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// As the row request.
        /// </summary>
        /// <param name="ProviderName">Name of the provider.</param>
        /// <param name="Row">The row.</param>
        /// <param name="RequestType">Type of the request.</param>
        /// <param name="OwnerData">The owner data.</param>
        /// <returns>System.Object.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public Object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// As the execute.
        /// </summary>
        /// <param name="ProviderName">Name of the provider.</param>
        /// <param name="CommandText">The command text.</param>
        /// <param name="Params">The parameters.</param>
        /// <param name="OwnerData">The owner data.</param>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            // This method has no reconnect. A lost connection is reported straight away and is not
            // retried.
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        // - FIN COMPLIANCE WITH DATASNAP --------------------------------------------

        /// <summary>
        /// Reconecta el canal y vuelve a ingresar con los datos del ultimo login.
        /// </summary>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        private void InicializaServer()
        {
            // This replays the last server, port and login payload. It relies on Set_Appserver
            // and ProgramLogin having each succeeded once on this instance, otherwise it runs with
            // null values.
            Set_Appserver(g_servidor, g_puerto);
            // A non-zero login result means the new session could not log in, and the server's
            // error text becomes the COM error. This call also overwrites g_data_out and
            // g_Txterror.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) != 0)
            {
                throw new COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Sets the appserver.
        /// </summary>
        /// <param name="pStServidor">El servidor de aplicaciones.</param>
        /// <param name="pStPuerto">El puerto del servidor de aplicaciones.</param>
        public void Set_Appserver(String pStServidor, String pStPuerto)
        {
            g_servidor = pStServidor;
            g_puerto = pStPuerto;
            // Each call aborts the old channel and builds a new one. The server and port are kept
            // so InicializaServer can reconnect.
            if (com != null) ((IClientChannel)com).Abort();
            com = new ServiceWrapper<IKGnMarnoWCF>(pStServidor, pStPuerto).Channel;
        }

        /// <summary>
        /// Programs the login.
        /// </summary>
        /// <param name="p_data_in">The p_data_in.</param>
        /// <param name="p_data_out">The p_data_out.</param>
        /// <param name="p_txtError">The p_TXT error.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // The payload is stored before the call, so a later reconnect replays it even if
                // this login fails.
                g_data_in = p_data_in;
                // A value that is not an object[] fails here and is reported by the final catch as
                // a COMException.
                var pEntrada = (object[])p_data_in;
                object[] pSalida;
                int iRta = com.ProgramLogin(pEntrada, out pSalida, out p_txtError);
                p_data_out = pSalida;
                return iRta;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.TimeoutException t)
            {
                // A timeout does not throw. It returns -1 with the timeout text in p_txtError and 0
                // in p_data_out, so InicializaServer reports it as a failed login.
                p_data_out = 0;
                p_txtError = t.Message;
                return -1;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }

        }
        /// <summary>
        /// Generics the specified p data in.
        /// </summary>
        /// <param name="pDataIN">The p data in.</param>
        /// <param name="pDataOUT">The p data out.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] datosIN;
            // Only DBNull is replaced with { "" }. Any other non-array value fails the cast
            // outside the try.
            if (!(pDataIN is System.DBNull))
                datosIN = (object[])pDataIN;
            else
                datosIN = new object[1] { "" };

            try
            {
                object[] salida;
                int iRta = com.Generic(datosIN, out salida);
                pDataOUT = salida;
                return iRta;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // The methods from here on never reconnect. A lost connection is reported with the
                // inactivity message, so the client has to log in again.
                throw new COMException(e.GetType().FullName + Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }

        }
        /// <summary>
        /// Buscars the fecha servidor.
        /// </summary>
        /// <returns>System.DateTime.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">
        /// </exception>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// Actualizars the salidas.
        /// </summary>
        /// <param name="pStCodProg">The p st cod prog.</param>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }



		/// <summary>
		/// Buscars the path programa arreglo.
		/// </summary>
		/// <param name="pArrPrograma">The p arr programa.</param>
		/// <param name="pStParams">The p st parameters.</param>
		/// <param name="pStTipUsua">The p st tip usua.</param>
		/// <param name="pStCodUsua">The p st cod usua.</param>
		/// <param name="pDataOUT">The p data out.</param>
		/// <exception cref="System.Runtime.InteropServices.COMException"></exception>
		public void BuscarPathProgramaArreglo(Object pArrPrograma, String pStParams, String pStTipUsua, String pStCodUsua, out Object pDataOUT)
        {
            try
            {
                // A value that is not an object[], or a null, reaches the service call or fails
                // the cast, and ends in the final catch.
                var programas = (object[])pArrPrograma;
                object[] pSalida;
                com.BuscarPathProgramaArreglo(programas, pStParams, pStTipUsua, pStCodUsua, out pSalida);
                pDataOUT = pSalida;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// Generars the RMT.
        /// </summary>
        /// <param name="pDataIN">The p data in.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public int GenerarRMT(Object pDataIN)
        {
            try
            {
                // The cast sits inside the try, so a bad input type comes back as a COMException
                // holding the InvalidCastException type name.
                var dIN = (object[])pDataIN;
                return com.GenerarRMT(dIN);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }
        /// <summary>
        /// Asignas the empresa.
        /// </summary>
        /// <param name="pDataIN">The p data in.</param>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public void AsignaEmpresa(Object pDataIN)
        {
            try
            {
                var lstDatos = (object[])pDataIN;
                com.AsignaEmpresa(lstDatos);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// Ejecutars the SQL.
        /// </summary>
        /// <param name="pDataIN">The p data in.</param>
        /// <param name="pDataOUT">The p data out.</param>
        /// <param name="pStError">The p st error.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public int EjecutarSQL(Object pDataIN, out Object pDataOUT, out string pStError)
        {
            try
            {
                var lstDatos = (object[])pDataIN;
                object[] ListaDatos;
                int iRta = com.EjecutarSQL(lstDatos, out ListaDatos, out pStError);
                pDataOUT = ListaDatos;
                return iRta;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Cierra el canal, o lo aborta si esta en falla.
        /// </summary>
        public void Dispose()
        {
            // This is a no-op when Set_Appserver was never called.
            if (com != null)
            {
                var canal = (IClientChannel)com;
                // A faulted WCF channel throws on Close, so it has to be aborted. Only the channel
                // created last is released here.
                if (canal.State == CommunicationState.Faulted)
                {
                    canal.Abort();
                    return;
                }
                canal.Close();
            }
        }
    }
}
