// Stand-in for the maker's MjLibWinform library: this machine's MAC address.
using System.Linq;
using System.Net.NetworkInformation;

namespace MjLibWinform
{
    public static class MyPC
    {
        public static string GetMacAddress()
        {
            var nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                                     && n.GetPhysicalAddress().GetAddressBytes().Length > 0);
            return nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
        }
    }
}
