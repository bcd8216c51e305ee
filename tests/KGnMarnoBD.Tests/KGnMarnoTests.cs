/*
 * Tests KGnMarno against the in-process ServidorKGnMarno over net.tcp, checking that each call
 * reaches the server with converted arguments and brings back its answer or failure. xUnit builds
 * a new instance per test, so each test gets its own host on a free port and a client already
 * pointed at it. Most tests log in first through Ingresar. UltimaLlamada is static and is
 * overwritten by every server call, so assertions on it read only the call just made. Failures are
 * expected as COMException, whose message carries the fault text, the exception type or an
 * inactivity notice.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using AppServer;
using Xunit;

namespace KGnMarnoBD.Tests
{
    /// <summary>
    /// Cada prueba abre el servidor de prueba en un puerto libre y entra con KGnMarno como un cliente COM.
    /// </summary>
    public class KGnMarnoTests : IDisposable
    {
        private readonly ServiceHost host;
        private readonly KGnMarno kgn = new KGnMarno();

        public KGnMarnoTests()
        {
            // Port 0 lets the system pick a free loopback port; the listener stops at once so the
            // host can open that same port.
            var libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            var puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            host = ServidorKGnMarno.Abrir(puerto);
            kgn.Set_Appserver("localhost", puerto.ToString());
        }

        public void Dispose()
        {
            // Abort tears the host down without waiting for open sessions; the client itself is
            // not disposed here.
            host.Abort();
        }

        private void Ingresar()
        {
            object salida;
            string error;
            Assert.Equal(0, kgn.ProgramLogin(new object[] { "ana", "clave" }, out salida, out error));
        }

        [Fact]
        public void ProgramLoginDevuelveLosDatosOElRechazoDelServidor()
        {
            object salida;
            string error;
            Assert.Equal(0, kgn.ProgramLogin(new object[] { "ana", "clave" }, out salida, out error));
            Assert.Equal(new object[] { "Bienvenido ana" }, salida);

            // An empty user is what the test server rejects, with code 1 and this error text.
            Assert.Equal(1, kgn.ProgramLogin(new object[] { "", "clave" }, out salida, out error));
            Assert.Equal("Usuario vacio", error);

            host.Abort();
            // With the host gone only a nonzero result is asserted, not a particular code.
            Assert.NotEqual(0, kgn.ProgramLogin(new object[] { "ana", "clave" }, out salida, out error));
        }

        [Fact]
        public void ElPaqueteDeApplyUpdatesVuelveDeGetRecordsYGetProviderNames()
        {
            Ingresar();
            int errores, registros;
            object dueno = "", parametros = "";
            // The test server returns null here, which the client is expected to hand back as
            // DBNull.Value.
            Assert.Equal(DBNull.Value, kgn.AS_ApplyUpdates("Empleados", new byte[] { 1, 2, 3 }, 0, out errores, ref dueno));
            Assert.Equal(0, errores);
            Assert.Equal(new byte[] { 1, 2, 3 }, kgn.AS_GetRecords("Empleados", -1, out registros, 0, "", ref parametros, ref dueno));
            // Only Empleados has a stored packet in this session, so the comma-joined list is that
            // single name.
            Assert.Equal("Empleados", kgn.AS_GetProviderNames());
        }

        [Fact]
        public void LasOtrasLlamadasDataSnapDevuelvenLaRespuestaDelServidor()
        {
            Ingresar();
            object dueno = "d", parametros = null;
            Assert.Equal("Empleados:d", kgn.AS_GetParams("Empleados", ref dueno));
            Assert.Equal("fila", kgn.AS_RowRequest("Empleados", "fila", 1, ref dueno));
            Assert.Equal("Empleados:a,b", kgn.AS_DataRequest("Empleados", new object[] { "a", "b" }));
            kgn.AS_Execute("Empleados", "borrar", ref parametros, ref dueno);
            Assert.Equal("Empleados:borrar", parametros);
        }

        [Fact]
        public void GenericDevuelveLoQueEnvio()
        {
            Ingresar();
            object salida;
            // The test server echoes the array and returns its length, 2.
            Assert.Equal(2, kgn.Generic(new object[] { "a", 7 }, out salida));
            Assert.Equal(new object[] { "a", 7 }, salida);
        }

        [Fact]
        public void BuscarFechaServidorDevuelveLaHoraDelServidor()
        {
            Ingresar();
            Assert.InRange(kgn.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidasLlegaAlServidor()
        {
            Ingresar();
            kgn.ActualizarSalidas("NM0101");
            // UltimaLlamada holds the logged arguments, here only the program code.
            Assert.Equal(new object[] { "NM0101" }, ServidorKGnMarno.UltimaLlamada);
        }

        [Fact]
        public void BuscarPathProgramaArregloDevuelveUnaRutaPorPrograma()
        {
            Ingresar();
            object salida;
            kgn.BuscarPathProgramaArreglo(new object[] { "nomina", "ventas" }, "", "A", "ana", out salida);
            Assert.Equal(new object[] { "programas/nomina.exe", "programas/ventas.exe" }, salida);
        }

        [Fact]
        public void GenerarRMTDevuelveLaRespuestaDelServidor()
        {
            Ingresar();
            Assert.Equal(3, kgn.GenerarRMT(new object[] { 1, 2, 3 }));
        }

        [Fact]
        public void AsignaEmpresaLlegaAlServidor()
        {
            Ingresar();
            kgn.AsignaEmpresa(new object[] { "01", "Empresa" });
            // The server logs the whole array as one argument, so it sits at index 0.
            Assert.Equal(new object[] { "01", "Empresa" }, ServidorKGnMarno.UltimaLlamada[0]);
        }

        [Fact]
        public void EjecutarSQLDevuelveElResultadoOElRechazo()
        {
            Ingresar();
            object salida;
            string error;
            Assert.Equal(0, kgn.EjecutarSQL(new object[] { "select 1" }, out salida, out error));
            Assert.Equal(new object[] { "select 1" }, salida);

            Assert.Equal(1, kgn.EjecutarSQL(new object[] { "" }, out salida, out error));
            Assert.Equal("La sentencia SQL esta vacia", error);
        }

        [Fact]
        public void DisposeLiberaElCanal()
        {
            Ingresar();
            kgn.Dispose();
            // After Dispose the channel is expected to be unusable, and the failure surfaces as a
            // COMException.
            Assert.Throws<COMException>(() => kgn.BuscarFechaServidor());
        }

        [Fact]
        public void LosValoresDelClienteSeConviertenParaElContrato()
        {
            Ingresar();
            int registros;
            object dueno = "", parametros = DBNull.Value, salida;
            // Trace: null CommandText arrives as "" at index 3 and DBNull.Value parametros arrives
            // as {""} at index 4 of the logged arguments.
            kgn.AS_GetRecords("Empleados", -1, out registros, 0, null, ref parametros, ref dueno);
            Assert.Equal("", ServidorKGnMarno.UltimaLlamada[3]);
            Assert.Equal(new object[] { "" }, ServidorKGnMarno.UltimaLlamada[4]);

            parametros = 5;
            // A scalar 5 is sent wrapped as {5}, and the ref parametros is expected back as "".
            kgn.AS_GetRecords("Empleados", -1, out registros, 0, "", ref parametros, ref dueno);
            Assert.Equal(new object[] { 5 }, ServidorKGnMarno.UltimaLlamada[4]);
            Assert.Equal("", parametros);

            // DBNull.Value data arrives as {""}, logged at index 1 after the provider name.
            kgn.AS_DataRequest("Empleados", DBNull.Value);
            Assert.Equal(new object[] { "" }, ServidorKGnMarno.UltimaLlamada[1]);

            kgn.Generic(DBNull.Value, out salida);
            Assert.Equal(new object[] { "" }, salida);
        }

        [Fact]
        public void UnaFallaDelServicioLlegaComoCOMException()
        {
            Ingresar();
            object dueno = "", parametros = "";
            // The FaultException thrown for an empty command is expected to keep its text as the
            // COMException message.
            var ex = Assert.Throws<COMException>(() => kgn.AS_Execute("Empleados", "", ref parametros, ref dueno));
            Assert.Equal("El comando esta vacio", ex.Message);
        }

        [Fact]
        public void UnTipoErradoSeEnvuelveEnGenerarRMTPeroNoEnDataRequest()
        {
            Ingresar();
            // A string where an array belongs: GenerarRMT wraps the InvalidCastException in a
            // COMException, while AS_DataRequest lets it escape unwrapped.
            var ex = Assert.Throws<COMException>(() => kgn.GenerarRMT("texto"));
            Assert.StartsWith("System.InvalidCastException", ex.Message);
            Assert.Throws<InvalidCastException>(() => kgn.AS_DataRequest("Empleados", "texto"));
        }

        [Fact]
        public void LlamarAntesDeSetAppserverEsCOMException()
        {
            int errores;
            object dueno = "";
            // A fresh client with no Set_Appserver is expected to fail with a COMException whose
            // message starts with the NullReferenceException type name.
            var ex = Assert.Throws<COMException>(() => new KGnMarno().AS_ApplyUpdates("Empleados", new byte[0], 0, out errores, ref dueno));
            Assert.StartsWith("System.NullReferenceException", ex.Message);
        }

        [Fact]
        public void UnaConexionPerdidaAvisaLaInactividad()
        {
            Ingresar();
            // Dropping the session after login is expected to end the COMException message with
            // the inactivity notice.
            host.Abort();
            object salida;
            var ex = Assert.Throws<COMException>(() => kgn.Generic(new object[] { "a" }, out salida));
            Assert.EndsWith("El tiempo de inactividad ha sido superado, por favor ingrese nuevamente", ex.Message);
        }
    }
}
