/*
 * Runs a KGnMarno client from the command line against the server and port in the first two
 * arguments, then logs in with the user and key in the next two. It prints the server date, sends
 * a delta to the Empleados provider and reads the packet back. A rejected login returns exit code
 * 1 before any other call. The finally block disposes the client on success, rejection or
 * exception.
 */
using System;
using System.Text;
using KGnMarnoBD;

namespace Example
{
    /// <summary>
    /// Hace la parte del cliente COM: conecta, ingresa, pide la fecha y hace un viaje DataSnap.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Argumentos: servidor puerto usuario clave.
        /// </summary>
        public static int Main(string[] args)
        {
            var kgn = new KGnMarno();
            try
            {
                // Must come first; the tests expect any call made before it to fail with a
                // COMException.
                kgn.Set_Appserver(args[0], args[1]);
                object salida;
                string error;
                int rta = kgn.ProgramLogin(new object[] { args[2], args[3] }, out salida, out error);
                if (rta != 0)
                {
                    Console.WriteLine("Ingreso rechazado ({0}): {1}", rta, error);
                    return 1;
                }
                Console.WriteLine("Ingreso: {0}", string.Join(", ", (object[])salida));
                Console.WriteLine("Fecha del servidor: {0}", kgn.BuscarFechaServidor());

                int errores, registros;
                object dueno = "", parametros = DBNull.Value;
                kgn.AS_ApplyUpdates("Empleados", Encoding.UTF8.GetBytes("codigo=1;nombre=Ana"), 0, out errores, ref dueno);
                // The cast holds only if the server returns a byte packet for Empleados, which the
                // update above stores on the test server.
                var paquete = (byte[])kgn.AS_GetRecords("Empleados", -1, out registros, 0, null, ref parametros, ref dueno);
                Console.WriteLine("Paquete devuelto: {0}", Encoding.UTF8.GetString(paquete));
                return 0;
            }
            finally
            {
                kgn.Dispose();
            }
        }
    }
}
