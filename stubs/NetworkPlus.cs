// Stand-in for NetworkPlus of OskariPrograms' networking extension for Small Basic.
using System.Linq;
using System.Net.NetworkInformation;
using Microsoft.SmallBasic.Library;

namespace OskariPrograms.SmallBasic.Library.Networking
{
  public static class NetworkPlus
  {
    // "True" when a network interface other than loopback is up.
    public static Primitive IsConnectedToNetwork =>
      NetworkInterface.GetAllNetworkInterfaces().Any(adapter => adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback) ? "True" : "False";
  }
}
