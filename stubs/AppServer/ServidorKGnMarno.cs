// Stand-in for the application server: it answers IKGnMarnoWCF over net.tcp with no database and
// no business logic, every answer computed from what it received.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using KGnMarnoBD.ServiceReference;

namespace AppServer
{
    /// <summary>
    /// Servidor de aplicaciones de prueba, una instancia por sesion.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class ServidorKGnMarno : IKGnMarnoWCF
    {
        /// <summary>
        /// Los argumentos de la ultima llamada recibida.
        /// </summary>
        public static object[] UltimaLlamada { get; private set; }

        /// <summary>
        /// El ultimo paquete recibido por AS_ApplyUpdates, por proveedor.
        /// </summary>
        private readonly Dictionary<string, byte[]> paquetes = new Dictionary<string, byte[]>();

        /// <summary>
        /// Abre el servidor en net.tcp://localhost:puerto/IKGnMarnoWCF.
        /// </summary>
        public static ServiceHost Abrir(int puerto)
        {
            var host = new ServiceHost(typeof(ServidorKGnMarno));
            host.AddServiceEndpoint(typeof(IKGnMarnoWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + puerto + "/IKGnMarnoWCF");
            host.Open();
            return host;
        }

        /// <summary>
        /// Atiende en el puerto del primer argumento hasta que se pulse Enter o se detenga.
        /// </summary>
        public static void Main(string[] args)
        {
            var host = Abrir(int.Parse(args[0]));
            Console.WriteLine("Servidor en net.tcp://localhost:" + args[0] + "/IKGnMarnoWCF, Enter para terminar");
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            host.Close();
        }

        /// <summary>
        /// Escribe una linea por llamada y guarda sus argumentos.
        /// </summary>
        private static void Registrar(string operacion, params object[] argumentos)
        {
            UltimaLlamada = argumentos;
            Console.WriteLine("{0:HH:mm:ss} {1}({2})", DateTime.Now, operacion, string.Join(", ", argumentos));
        }

        /// <summary>
        /// Guarda el paquete recibido para el proveedor; no falla nada.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Registrar("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            paquetes[ProviderName] = (byte[])Delta;
            ErrorCount = 0;
            return null;
        }

        /// <summary>
        /// Devuelve el ultimo paquete guardado para el proveedor.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Registrar("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            byte[] paquete;
            paquetes.TryGetValue(ProviderName, out paquete);
            RecsOut = paquete == null ? 0 : 1;
            return paquete;
        }

        /// <summary>
        /// Devuelve el proveedor y los datos recibidos.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Registrar("AS_DataRequest", ProviderName, Data);
            return ProviderName + ":" + string.Join(",", Data);
        }

        /// <summary>
        /// Devuelve los proveedores con paquete, separados por comas.
        /// </summary>
        public object AS_GetProviderNames()
        {
            Registrar("AS_GetProviderNames");
            return string.Join(",", paquetes.Keys);
        }

        /// <summary>
        /// Devuelve el proveedor y el OwnerData recibidos.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Registrar("AS_GetParams", ProviderName, OwnerData);
            return ProviderName + ":" + OwnerData;
        }

        /// <summary>
        /// Devuelve la fila recibida.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Registrar("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row;
        }

        /// <summary>
        /// Falla con un comando vacio; si no, devuelve en Params el proveedor y el comando.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Registrar("AS_Execute", ProviderName, CommandText, Params, OwnerData);
            if (string.IsNullOrEmpty(CommandText))
                throw new FaultException("El comando esta vacio");
            Params = ProviderName + ":" + CommandText;
        }

        /// <summary>
        /// Rechaza un usuario vacio; si no, devuelve la bienvenida al usuario.
        /// </summary>
        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Registrar("ProgramLogin", (object)pDataIN);
            pDataOUT = null;
            if (pDataIN == null || pDataIN.Length == 0 || string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "Usuario vacio";
                return 1;
            }
            pStError = "";
            pDataOUT = new object[] { "Bienvenido " + pDataIN[0] };
            return 0;
        }

        /// <summary>
        /// Devuelve los datos recibidos y su cantidad.
        /// </summary>
        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Registrar("Generic", (object)pDataIN);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        /// <summary>
        /// Devuelve la hora de esta maquina.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            Registrar("BuscarFechaServidor");
            return DateTime.Now;
        }

        /// <summary>
        /// Solo registra el programa recibido.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            Registrar("ActualizarSalidas", pStCodProg);
        }

        /// <summary>
        /// Devuelve una ruta por cada programa.
        /// </summary>
        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Registrar("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma.Select(programa => (object)("programas/" + programa + ".exe")).ToArray();
        }

        /// <summary>
        /// Devuelve la cantidad de datos recibidos.
        /// </summary>
        public int GenerarRMT(object[] pDataIN)
        {
            Registrar("GenerarRMT", (object)pDataIN);
            return pDataIN.Length;
        }

        /// <summary>
        /// Solo registra los datos recibidos.
        /// </summary>
        public void AsignaEmpresa(object[] pDataIN)
        {
            Registrar("AsignaEmpresa", (object)pDataIN);
        }

        /// <summary>
        /// Rechaza una sentencia vacia; si no, devuelve los datos recibidos.
        /// </summary>
        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Registrar("EjecutarSQL", (object)pDataIN);
            pDataOUT = null;
            if (pDataIN.Length == 0 || string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "La sentencia SQL esta vacia";
                return 1;
            }
            pStError = "";
            pDataOUT = pDataIN;
            return 0;
        }
    }
}
