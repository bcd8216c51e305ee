using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Abre un canal net.tcp al servicio <typeparamref name="T"/> del servidor de aplicaciones.
    /// </summary>
    public class ServiceWrapper<T>
    {
        /// <summary>
        /// Crea el canal a net.tcp://valueA:valueB/nombre del contrato.
        /// </summary>
        /// <param name="valueA">Servidor.</param>
        /// <param name="valueB">Puerto.</param>
        public ServiceWrapper(string valueA, string valueB)
        {
            var direccion = new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/" + typeof(T).Name);
            Channel = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), direccion).CreateChannel();
        }

        /// <summary>
        /// El canal abierto.
        /// </summary>
        public T Channel { get; private set; }
    }
}
