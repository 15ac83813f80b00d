/*
 * Holds name-resolution settings in three groups: IPv4 DNS, IPv6 DNS, and LLMNR for each IP
 * version. Each group pairs int state or dynamic values with string names.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupHostNameInfo構造体)
    /// </summary>
    public interface ICnwidssSetupHostNameInfo
    {
        int Dns4State { get; set; }

        int Dns4Dynamic { get; set; }

        string Dns4HostName { get; set; }

        string Dns4DomainName { get; set; }

        int Dns6State { get; set; }

        int Dns6Dynamic { get; set; }

        /// <summary>
        /// Three separate dynamic values cover different IPv6 address kinds, and each is stored as
        /// its own int.
        /// </summary>
        int Dns6MnladdrDynamic { get; set; }

        int Dns6StlsaddrDynamic { get; set; }

        int Dns6StfladdrDynamic { get; set; }

        int Dns6HostNameSameAsIpv4 { get; set; }

        string Dns6HostName { get; set; }

        string Dns6DomainName { get; set; }

        int Llmnr4State { get; set; }

        string Llmnr4Name { get; set; }

        int Llmnr6InfoState { get; set; }

        string Llmnr6InfoName { get; set; }
    }
}
