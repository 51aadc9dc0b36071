// Stand-in for Plugin.Connectivity (CrossConnectivity.Current): the phone is always on mobile data (Cellular); the bank server is reached by its URL.
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public enum ConnectionType { Cellular, WiFi, Desktop, Wimax, Other, Bluetooth }

    public interface IConnectivity
    {
        bool IsConnected { get; }
        IEnumerable<ConnectionType> ConnectionTypes { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        static readonly Lazy<IConnectivity> _current = new Lazy<IConnectivity>(() => new NetConnectivity());
        public static IConnectivity Current => _current.Value;
        public static bool IsSupported => true;

        sealed class NetConnectivity : IConnectivity
        {
            public bool IsConnected => true;
            public IEnumerable<ConnectionType> ConnectionTypes => new List<ConnectionType> { ConnectionType.Cellular };
        }
    }
}
