using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Abre un canal net.tcp al servicio <typeparamref name="T"/> del servidor de aplicaciones.
    /// </summary>
    public class ServiceWrapper<T>
    {
        /// <summary>
        /// Crea el canal a net.tcp://servidor:puerto/nombre del contrato.
        /// </summary>
        /// <param name="servidor">Servidor.</param>
        /// <param name="puerto">Puerto.</param>
        public ServiceWrapper(string servidor, string puerto)
        {
            var direccion = new EndpointAddress("net.tcp://" + servidor + ":" + puerto + "/" + typeof(T).Name);
            Channel = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), direccion).CreateChannel();
        }

        /// <summary>
        /// El canal abierto.
        /// </summary>
        public T Channel { get; private set; }
    }
}
