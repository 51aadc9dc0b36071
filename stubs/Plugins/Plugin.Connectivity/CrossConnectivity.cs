// Stand-in for Plugin.Connectivity (CrossConnectivity.Current): the machine's real network state through System.Net.NetworkInformation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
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
            static IEnumerable<NetworkInterface> Up() => NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);

            public bool IsConnected => Up().Any();

            public IEnumerable<ConnectionType> ConnectionTypes => Up().Select(n =>
            {
                switch (n.NetworkInterfaceType)
                {
                    case NetworkInterfaceType.Wireless80211: return ConnectionType.WiFi;
                    case NetworkInterfaceType.Wman: return ConnectionType.Wimax;
                    case NetworkInterfaceType.Ppp: case NetworkInterfaceType.Wwanpp: case NetworkInterfaceType.Wwanpp2: return ConnectionType.Cellular;
                    case NetworkInterfaceType.Ethernet: case NetworkInterfaceType.GigabitEthernet: case NetworkInterfaceType.FastEthernetT: case NetworkInterfaceType.Ethernet3Megabit: return ConnectionType.Desktop;
                    default: return ConnectionType.Other;
                }
            }).Distinct().ToList();
        }
    }
}
