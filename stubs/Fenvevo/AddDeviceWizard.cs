// Stand-in for the Fenvevo SDK's add-device wizard model (Fenvevo.Device.Applications.AddDeviceWizard),
// which no registry serves: the discovery settings that the Wi-Fi Setup Tool's pages fill in.
using System.Collections.Generic;

namespace Fenvevo.Device.Applications.AddDeviceWizard
{
    public enum DiscoveryMode
    {
        DIMODE_LOCAL,
        DIMODE_BY_ADDRESS,
        DIMODE_BY_RANGE
    }

    public enum LocalNetworkMode
    {
        LNM_IPV4,
        LNM_IPV6,
        LNM_IPV4_AND_IPV6
    }

    public enum DeviceAuthMode
    {
        LOCAL,
        NETWORK
    }

    public enum SnmpProtocolVersion
    {
        V1 = 0,
        V2C = 1,
        V3 = 3
    }

    public enum SnmpAuthMethod
    {
        MD5,
        SHA
    }

    public enum SnmpEncryptionMode
    {
        DES,
        AES
    }

    public class IPRange
    {
        public IPRange(string firstIP, string lastIP)
        {
            FirstIP = firstIP;
            LastIP = lastIP;
        }

        public string FirstIP { get; set; }
        public string LastIP { get; set; }
    }

    public class DiscoveryParameters
    {
        public static DiscoveryParameters Default
        {
            get { return new DiscoveryParameters(); }
        }

        public DiscoveryMode Mode { get; set; } = DiscoveryMode.DIMODE_LOCAL;
        public LocalNetworkMode LocalMode { get; set; } = LocalNetworkMode.LNM_IPV4;
        public List<string> Addresses { get; } = new List<string>();
        public List<IPRange> Ranges { get; } = new List<IPRange>();
        public string DomainName { get; set; } = "";
        public string CommandCenterPassword { get; set; } = "";
        public string UserListLogin { get; set; } = "";
        public string UserListPassword { get; set; } = "";
        public int TcpPort { get; set; } = 9091;
        public DeviceAuthMode AuthMode { get; set; } = DeviceAuthMode.LOCAL;
        public bool IsUseSSL { get; set; }
        public SnmpProtocolVersion SnmpVersion { get; set; } = SnmpProtocolVersion.V2C;
        public int SnmpTimeout { get; set; } = 1000;
        public int SnmpRetries { get; set; } = 1;
        public string ReadCommunity { get; set; } = "public";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public bool AuthenticationEnabled { get; set; }
        public bool EncryptionEnabled { get; set; }
        public SnmpAuthMethod AuthenticationMethod { get; set; } = SnmpAuthMethod.MD5;
        public SnmpEncryptionMode EncryptionMode { get; set; } = SnmpEncryptionMode.DES;
    }
}
