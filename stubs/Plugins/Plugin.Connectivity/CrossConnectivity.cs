// Stand-in for Plugin.Connectivity (CrossConnectivity.Current): connected while the machine has a network interface up (the bank server is on it); the phone's link is its SIM's mobile data (Cellular).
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
            public bool IsConnected => System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus != System.Net.NetworkInformation.OperationalStatus.Down);
            public IEnumerable<ConnectionType> ConnectionTypes => IsConnected ? new List<ConnectionType> { ConnectionType.Cellular } : new List<ConnectionType>();
        }
    }
}
