/*
 * Stand-in for the maker's printer setup-protocol library x86\cnwidss.dll / x64\cnwidss6.dll
 * (Selnevel.IJ.Setup.Net.Cnwidss, NativeMethods and the structures of CnwidssMethod), built from its P/Invoke declarations
 * and callers. It speaks for the printers of the stand-in world (world.h, devices.h): a printer
 * answers at its address on the PC's network, or at its cls_ip to a PC joined to its setup
 * access point (ConnectCLS). GetInfo reports its state, device, protocol, infrastructure,
 * Wi-Fi Direct, host name, setup BSSID and access-point search; SetInfo of the infrastructure
 * settings makes the printer join that access point with that key (devices.c), so the LAN search
 * then finds it on that network; its access-point search lists the access points it sees. The
 * PC side: its adapters (EnumNicInfo), its saved Wi-Fi profiles ([profile] records), joining a
 * printer's setup access point and back, and the connect infos saved (<world>/connect_info.log).
 * Strings are 8-bit (UTF-8), SSIDs 33 bytes, BOOL returns 4 bytes.
 */
#define _GNU_SOURCE
#include "devices.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* CnwidssError (Selnevel.IJ.Setup.Core ICnwiusWrapper.cs) */
#define CNWIDSS_SUCCESS 0
#define CNWIDSS_ERR_PARAM (-2)
#define CNWIDSS_ERR_MEMORY (-3)
#define CNWIDSS_ERR_OTHER (-4)
#define CNWIDSS_ERR_NO_PRINTER (-11)
#define CNWIDSS_ERR_PING_TIMEOUT (-12)
#define CNWIDSS_ERR_RECV_TIMEOUT (-9)
#define CNWIDSS_ERR_NIC (-10)
#define CNWIDSS_ERR_CONNECT_SETUPPRINTER (-14)
#define CNWIDSS_ERR_CONNECT_AP (-16)
#define CNWIDSS_ERR_ENABLE_DHCP (-17)
#define CNWIDSS_ERR_NO_SUPPORT (-22)

/* CnwidssInfoFlag */
enum
{
    INFO_STATE = 1, INFO_DEVICE, INFO_PROTOCOL, INFO_USERINFOSTRING, INFO_SIGNALLEVEL, INFO_APSEARCH,
    INFO_SETUPBSSID, INFO_HOSTNAME, INFO_PROTOCOL_2, INFO_INFRA, INFO_DIRECT
};

/* CnwidssApSearchWithParamsSetflag */
#define SETFLAG_CHANNEL24 4
#define SETFLAG_CHANNEL5 16
#define SETFLAG_SSID 32
#define SETFLAG_BSSID 64

/* The structures of CnwidssMethod (sequential, ANSI strings, one-byte bools). */
typedef struct
{
    int32_t LanAndDo11Support;
    int32_t LanAndDot11State;
    int32_t CurrentConnectMode;
    int32_t Dot11Support;
    int32_t Dot11Mode;
    int32_t DhcpState;
    int32_t Ipv6State;
    int32_t Ipv6LinklocalState;
    int32_t Ipv6Dhcp6State;
    int32_t Ipv6StatelessState;
    int32_t Ipv6ManualState;
} TagSetupStateInfo;

typedef struct
{
    char FirmVersionStr[8];
    char DeviceName[193];
    char Location[256];
} TagSetupDeviceInfo;

typedef struct
{
    int32_t DhcpState;
    char Ipv4ManualAddressStr[16];
    char Ipv4ManualNetMaskAddressStr[16];
    char Ipv4ManualRouterAddressStr[16];
    char Ipv4DhcpAddressStr[16];
    char Ipv4DhcpNetMaskAddressStr[16];
    char Ipv4DhcpRouterAddressStr[16];
    int32_t Ipv6State;
    int32_t Ipv6LinklocalState;
    char Ipv6LinklocalAddress[46];
    int32_t Ipv6LinklocalPrefixlen;
    int32_t Ipv6Dhcp6State;
    char Ipv6StatefulAddress[46];
    int32_t Ipv6StatefulPrefixlen;
    int32_t Ipv6StatelessState;
    char Ipv6StatelessAddress1[46];
    int32_t Ipv6StatelessPrefixlen1;
    char Ipv6StatelessAddress2[46];
    int32_t Ipv6StatelessPrefixlen2;
    char Ipv6StatelessAddress3[46];
    int32_t Ipv6StatelessPrefixlen3;
    char Ipv6StatelessAddress4[46];
    int32_t Ipv6StatelessPrefixlen4;
    char Ipv6StatelessAddress5[46];
    int32_t Ipv6StatelessPrefixlen5;
    char Ipv6StatelessAddress6[46];
    int32_t Ipv6StatelessPrefixlen6;
    char Ipv6StatelessAddress7[46];
    int32_t Ipv6StatelessPrefixlen7;
    char Ipv6StatelessAddress8[46];
    int32_t Ipv6StatelessPrefixlen8;
    int32_t Ipv6ManualState;
    char Ipv6ManualAddress[46];
    int32_t Ipv6ManualPrefixlen;
    char Ipv6ManualRouterAddress[46];
    int32_t Ipv6ManualRouterPrefixlen;
    int32_t CurrentConnectMode;
    int32_t LanAndDo11Support;
    int32_t Dot11Support;
    int32_t Dot11Mode;
    int32_t Dot11InfraSupportFrequencyBand;
    int32_t Dot11InfraSupportPhyType;
    int32_t Dot11InfraPhyType;
    uint8_t Dot11InfraSsid[33];
    int32_t Dot11InfraChannel;
    int32_t Dot11InfraAuthentication;
    int32_t Dot11InfraEncryption;
    int32_t Dot11ApmodeSupportFrequencyBand;
    int32_t Dot11ApmodeSupportPhyType;
    int32_t Dot11ApmodePhyType;
    uint8_t Dot11ApmodeSsid[33];
    int32_t Dot11ApmodeChannel;
    int32_t Dot11ApmodeAuthentication;
    int32_t Dot11ApmodeEncryption;
    int32_t Dot11DirectPhyType;
    uint8_t Dot11DirectSsid[33];
    int32_t Dot11DirectChannel;
    int32_t Dot11DirectAuthentication;
    int32_t Dot11DirectEncryption;
} TagSetupProtocolInfo;

typedef struct
{
    char UserInfoCharStr[65];
    char StrVersionStr[16];
} TagSetupUserInfoStringInfo;

typedef struct
{
    int32_t Dot11InfraSignalLevel;
} TagSetupDot11SignalLevelInfo;

typedef struct
{
    int32_t Dot11APSearchSupport;
    int32_t Dot11APSearchSetBSSIDSupport;
    int32_t Dot11APSearchEndTime;
    int32_t Dot11APSearchcanResultCount;
} TagSetupApSearchInfo;

typedef struct
{
    char Dot11SetupBssidStr[13];
} TagSetupUserDot11SetupBssid;

typedef struct
{
    int32_t Dns4State;
    int32_t Dns4Dynamic;
    char Dns4HostName[64];
    char Dns4DomainName[256];
    int32_t Dns6State;
    int32_t Dns6Dynamic;
    int32_t Dns6MnladdrDynamic;
    int32_t Dns6StlsaddrDynamic;
    int32_t Dns6StfladdrDynamic;
    int32_t Dns6HostNameSameAsIpv4;
    char Dns6HostName[64];
    char Dns6DomainName[256];
    int32_t Llmnr4State;
    char Llmnr4Name[64];
    int32_t Llmnr6InfoState;
    char Llmnr6InfoName[64];
} TagSetupHostNameInfo;

typedef struct
{
    int32_t Dot11Mode;
    int32_t DhcpState;
    char Ipv4ManualAddressStr[16];
    char Ipv4ManualNetMaskAddressStr[16];
    char Ipv4ManualRouterAddressStr[16];
    int32_t Ipv6State;
    int32_t Ipv6Dhcp6State;
    int32_t Ipv6StatelessState;
    int32_t Ipv6ManualState;
    char Ipv6ManualAddress[46];
    int32_t Ipv6ManualPrefixlen;
    char Ipv6ManualRouterAddress[46];
    int32_t Ipv6ManualRouterPrefixlen;
    int32_t Dot11InfraSupportFrequencyBand;
    int32_t Dot11InfraSupportPhyType;
    uint8_t Dot11InfraSsid[33];
    int32_t Dot11InfraAuthentication;
    int32_t Dot11InfraEncryption;
    int32_t Dot11InfraWepKeyFormat;
    int32_t Dot11InfraWepKeyPid;
    char Dot11InfraWepKey1[27];
    char Dot11InfraWepKey2[27];
    char Dot11InfraWepKey3[27];
    char Dot11InfraWepKey4[27];
    char Dot11InfraWpaPasskey[65];
    char Dot11InfraWpaPasskey255[256];
    int32_t Dot11InfraChannel;
} TagSetupInfraInfo;

typedef struct
{
    int32_t Dot11Mode;
    int32_t Dot11Support;
    uint8_t Dot11ApmodeSsid[33];
    int32_t Dot11ApmodeAuthentication;
    int32_t Dot11ApmodeEncryption;
    char Dot11ApmodeWPAPasskey[65];
    uint8_t Dot11DirectSsid[33];
    char Dot11DirectWPAPasskey[65];
} TagSetupDirectInfo;

typedef struct
{
    uint8_t Ssid[33];
    int32_t Authentication;
    int32_t Encryption;
    char Passkey[65];
} TagSetupClsConnectInfo;

typedef struct
{
    int32_t Channel24ghz;
    int32_t Channel5ghz;
    uint8_t Ssid[33];
    char Bssid[13];
    int32_t Dot11Mode;
} TagSetupApSearchExecuteWithParamsInfo;

typedef struct
{
    int32_t Dot11APSearchResultPhyType;
    uint8_t Dot11APSearchResultSsid[33];
    int32_t Dot11APSearchResultChannel;
    int32_t Dot11APSearchResultSignalLevel;
    char Dot11APSearchResultBssidStr[13];
    int32_t Dot11APSearchResultEncryption;
    int32_t Dot11APSearchResultAuthentication;
} TagSetupApSearchResultInfo;

typedef struct
{
    char FriendlyName[256];
    int32_t NicIndex;
    char MacAddressStr[13];
    uint8_t Isv4Dhcp;
    uint8_t IsV4Preferred;
    char Ipv4AddressStr[16];
    char Ipv4NetMaskAddressStr[16];
    char Ipv4RouterAddressStr[16];
    char Ipv4DnsAddressStr[16];
    char Ipv4PrimaryWinsAddressStr[16];
    char Ipv4SecondaryWinsAddressStr[16];
    uint8_t IsV6Preferred;
    char Ipv6AddressStr[46];
    char Ipv6ManualAddressStr[46];
    int32_t Ipv6ManualPrefixLength;
    char Ipv6StatefulAddressStr[46];
    char Ipv6StatelessAddressStr[46];
    char Ipv6TemporaryAddressStr[46];
    char Ipv6LinkLocalAddressStr[46];
    char Ipv6RouterAddress[46];
    char Ipv6DnsAddressStr[46];
    uint8_t IsWlan;
    uint8_t IsConnectWlan;
    uint8_t Dot11Ssid[33];
    int32_t Dot11PhyType;
    int32_t Dot11SignalLevel;
    int32_t Dot11Authentication;
    int32_t Dot11Encryption;
    int32_t Dot11Channel;
} TagSetupNicInfo;

typedef struct
{
    int32_t HostNicIndex;
    char ProfileName[64];
    uint8_t Dot11Ssid[33];
    int32_t Dot11Authentication;
    int32_t Dot11Encryption;
    uint8_t Dot11Key[256];
    char Dot11EncryptKey[461];
    uint8_t IsPassPhrase;
    int32_t Dot11KeySize;
    int32_t Dot11WepKeyPid;
} TagSetupProfileInfo;

_Static_assert(sizeof(TagSetupStateInfo) == 44, "TagSetupStateInfo");
_Static_assert(sizeof(TagSetupDeviceInfo) == 457, "TagSetupDeviceInfo");
_Static_assert(sizeof(TagSetupProtocolInfo) == 932, "TagSetupProtocolInfo");
_Static_assert(sizeof(TagSetupUserInfoStringInfo) == 81, "TagSetupUserInfoStringInfo");
_Static_assert(sizeof(TagSetupApSearchInfo) == 16, "TagSetupApSearchInfo");
_Static_assert(sizeof(TagSetupUserDot11SetupBssid) == 13, "TagSetupUserDot11SetupBssid");
_Static_assert(sizeof(TagSetupHostNameInfo) == 808, "TagSetupHostNameInfo");
_Static_assert(sizeof(TagSetupInfraInfo) == 672, "TagSetupInfraInfo");
_Static_assert(sizeof(TagSetupDirectInfo) == 216, "TagSetupDirectInfo");
_Static_assert(sizeof(TagSetupClsConnectInfo) == 112, "TagSetupClsConnectInfo");
_Static_assert(sizeof(TagSetupApSearchExecuteWithParamsInfo) == 60, "TagSetupApSearchExecuteWithParamsInfo");
_Static_assert(sizeof(TagSetupApSearchResultInfo) == 72, "TagSetupApSearchResultInfo");
_Static_assert(sizeof(TagSetupNicInfo) == 800, "TagSetupNicInfo");
_Static_assert(sizeof(TagSetupProfileInfo) == 840, "TagSetupProfileInfo");

typedef struct
{
    char community[256];
    uint32_t options[25];
    /* The last access-point search a printer made, and the adapter joined to a setup AP. */
    char searched_mac[13];
    dev_ap results[64];
    int nresults;
    int cls_nic;
} Instance;

EXPORT void *CNWIDSS_CreateInstance(void)
{
    Instance *in = calloc(1, sizeof *in);
    if (in != NULL)
    {
        dev_community_file(in->community, sizeof in->community);
    }
    return in;
}

EXPORT void CNWIDSS_DestroyInstance(void *instance)
{
    free(instance);
}

EXPORT int32_t CNWIDSS_OptSetting(void *instance, int32_t flag, uint32_t value)
{
    Instance *in = instance;
    if (in == NULL || flag < 2 || flag > 24)
    {
        return CNWIDSS_ERR_PARAM;
    }
    in->options[flag] = value;
    return CNWIDSS_SUCCESS;
}

EXPORT int32_t CNWIDSS_SetCommunityName(void *instance, const char *community)
{
    Instance *in = instance;
    if (in == NULL || community == NULL)
    {
        return CNWIDSS_ERR_PARAM;
    }
    snprintf(in->community, sizeof in->community, "%s", community);
    return CNWIDSS_SUCCESS;
}

/* The printer answering at ip with that MAC (when one is given), or NULL with *rc set. */
static world_rec *target(world *w, Instance *in, const char *ip, const char *mac, int v6, int32_t *rc)
{
    if (in == NULL || ip == NULL || *ip == '\0')
    {
        *rc = CNWIDSS_ERR_PARAM;
        return NULL;
    }
    world_rec *p = dev_printer_at(w, ip, v6);
    if (p == NULL || !dev_community_ok(p, in->community))
    {
        *rc = CNWIDSS_ERR_RECV_TIMEOUT;
        return NULL;
    }
    char want[13], have[13];
    dev_mac12(mac, want);
    dev_mac12(world_get(p, "mac"), have);
    if (want[0] && strcmp(want, have) != 0)
    {
        *rc = CNWIDSS_ERR_NO_PRINTER;
        return NULL;
    }
    *rc = CNWIDSS_SUCCESS;
    return p;
}

static void ssid_copy(uint8_t field[33], const char *ssid)
{
    memset(field, 0, 33);
    if (ssid != NULL)
    {
        memcpy(field, ssid, strnlen(ssid, 32));
    }
}

static void ssid_text(char out[33], const uint8_t field[33])
{
    memcpy(out, field, 32);
    out[32] = '\0';
}

/* The access point a printer on infrastructure is on (by its ssid), or NULL. */
static int printer_ap(world *w, const world_rec *p, dev_ap *ap)
{
    const char *ssid = world_get(p, "ssid");
    world_rec *r = ssid && *ssid && dev_connect_mode(p) == 5 ? world_find(w, "ap", "ssid", ssid) : NULL;
    if (r == NULL)
    {
        return 0;
    }
    dev_ap all[64];
    int n = dev_printer_aps(w, p, all, 64);
    for (int i = 0; i < n; i++)
    {
        if (strcmp(all[i].ssid, ssid) == 0)
        {
            *ap = all[i];
            return 1;
        }
    }
    return 0;
}

static int dot11_mode(const world_rec *p)
{
    int mode = dev_connect_mode(p);
    return world_is_true(world_get(p, "cls"), 0) ? 2 : mode == 5 ? 4 : mode == 6 ? 16 : 0;
}

static void router_of(const char *ip, const char *gateway, char *out, size_t n)
{
    if (gateway != NULL && *gateway)
    {
        snprintf(out, n, "%s", gateway);
        return;
    }
    const char *dot = ip ? strrchr(ip, '.') : NULL;
    snprintf(out, n, "%.*s%s", dot ? (int)(dot - ip) : 0, dot ? ip : "", dot ? ".1" : "");
}

static void fill_protocol(world *w, const world_rec *p, TagSetupProtocolInfo *o)
{
    memset(o, 0, sizeof *o);
    const char *ip = world_get(p, "ip");
    const char *ipv6 = world_get(p, "ipv6");
    char router[64];
    router_of(ip, world_get(p, "gateway"), router, sizeof router);
    o->DhcpState = (int32_t)world_is_true(world_get(p, "dhcp"), 1);
    dev_copy(o->Ipv4DhcpAddressStr, 16, ip);
    dev_copy(o->Ipv4DhcpNetMaskAddressStr, 16, ip ? "255.255.255.0" : "");
    dev_copy(o->Ipv4DhcpRouterAddressStr, 16, ip ? router : "");
    o->Ipv6State = ipv6 != NULL && *ipv6;
    o->Ipv6LinklocalState = o->Ipv6State;
    if (ipv6 != NULL && strncasecmp(ipv6, "fe80", 4) == 0)
    {
        dev_copy(o->Ipv6LinklocalAddress, 46, ipv6);
        o->Ipv6LinklocalPrefixlen = 64;
    }
    else if (ipv6 != NULL)
    {
        o->Ipv6StatelessState = 1;
        dev_copy(o->Ipv6StatelessAddress1, 46, ipv6);
        o->Ipv6StatelessPrefixlen1 = 64;
    }
    o->CurrentConnectMode = dev_connect_mode(p);
    o->LanAndDo11Support = 1;
    o->Dot11Support = 1;
    o->Dot11Mode = dot11_mode(p);
    o->Dot11InfraSupportFrequencyBand = dev_printer_bands(p);
    o->Dot11InfraSupportPhyType = 7;
    dev_ap ap;
    if (printer_ap(w, p, &ap))
    {
        o->Dot11InfraPhyType = ap.phy;
        ssid_copy(o->Dot11InfraSsid, ap.ssid);
        o->Dot11InfraChannel = ap.channel;
        o->Dot11InfraAuthentication = dev_auth_printer(ap.auth);
        o->Dot11InfraEncryption = dev_enc_printer(ap.enc);
    }
    o->Dot11ApmodeSupportFrequencyBand = 2;
    o->Dot11ApmodeSupportPhyType = 7;
    if (world_is_true(world_get(p, "cls"), 0))
    {
        o->Dot11ApmodePhyType = 7;
        ssid_copy(o->Dot11ApmodeSsid, world_get(p, "cls_ssid"));
        o->Dot11ApmodeChannel = (int32_t)world_get_long(p, "cls_channel", 1);
        o->Dot11ApmodeAuthentication = dev_auth_printer("open");
        o->Dot11ApmodeEncryption = dev_enc_printer("none");
    }
    if (dev_connect_mode(p) == 6)
    {
        o->Dot11DirectPhyType = 7;
        ssid_copy(o->Dot11DirectSsid, world_get(p, "ssid"));
        o->Dot11DirectChannel = (int32_t)world_get_long(p, "channel", 1);
        o->Dot11DirectAuthentication = dev_auth_printer("wpa2-psk");
        o->Dot11DirectEncryption = dev_enc_printer("aes");
    }
}

static void fill_infra(world *w, const world_rec *p, TagSetupInfraInfo *o)
{
    memset(o, 0, sizeof *o);
    o->Dot11Mode = dot11_mode(p);
    o->DhcpState = (int32_t)world_is_true(world_get(p, "dhcp"), 1);
    o->Ipv6State = world_get(p, "ipv6") != NULL;
    o->Ipv6StatelessState = o->Ipv6State;
    o->Dot11InfraSupportFrequencyBand = dev_printer_bands(p);
    o->Dot11InfraSupportPhyType = 7;
    dev_ap ap;
    if (printer_ap(w, p, &ap))
    {
        ssid_copy(o->Dot11InfraSsid, ap.ssid);
        o->Dot11InfraAuthentication = dev_auth_printer(ap.auth);
        o->Dot11InfraEncryption = dev_enc_printer(ap.enc);
        o->Dot11InfraChannel = ap.channel;
    }
    /* A printer never gives its keys away. */
}

/* The access points of the printer's last search, or all it sees before any. */
static int printer_results(world *w, Instance *in, const world_rec *p, dev_ap *out, int max)
{
    char mac[13];
    dev_mac12(world_get(p, "mac"), mac);
    if (strcmp(mac, in->searched_mac) == 0)
    {
        int n = in->nresults < max ? in->nresults : max;
        memcpy(out, in->results, sizeof *out * (size_t)n);
        return n;
    }
    return dev_printer_aps(w, p, out, max);
}

static int32_t get_info(Instance *in, const char *ip, const char *mac, int32_t flag, void *out, int v6)
{
    if (out == NULL)
    {
        return CNWIDSS_ERR_PARAM;
    }
    world w;
    world_load(&w);
    int32_t rc;
    world_rec *p = target(&w, in, ip, mac, v6, &rc);
    if (p != NULL)
    {
        char mac12[13];
        dev_mac12(world_get(p, "mac"), mac12);
        switch (flag)
        {
        case INFO_STATE:
        {
            TagSetupStateInfo *o = out;
            memset(o, 0, sizeof *o);
            o->LanAndDo11Support = 1;
            o->LanAndDot11State = dev_connect_mode(p) == 3 ? 1 : 2;
            o->CurrentConnectMode = dev_connect_mode(p);
            o->Dot11Support = 1;
            o->Dot11Mode = dot11_mode(p);
            o->DhcpState = (int32_t)world_is_true(world_get(p, "dhcp"), 1);
            o->Ipv6State = world_get(p, "ipv6") != NULL;
            o->Ipv6LinklocalState = o->Ipv6State;
            o->Ipv6StatelessState = o->Ipv6State;
            break;
        }
        case INFO_DEVICE:
        {
            TagSetupDeviceInfo *o = out;
            memset(o, 0, sizeof *o);
            dev_copy(o->FirmVersionStr, sizeof o->FirmVersionStr, world_get(p, "firmware"));
            dev_copy(o->DeviceName, sizeof o->DeviceName, world_get(p, "name") ? world_get(p, "name") : world_get(p, "model"));
            dev_copy(o->Location, sizeof o->Location, world_get(p, "location"));
            break;
        }
        case INFO_PROTOCOL:
        case INFO_PROTOCOL_2:
            fill_protocol(&w, p, out);
            break;
        case INFO_USERINFOSTRING:
        {
            TagSetupUserInfoStringInfo *o = out;
            memset(o, 0, sizeof *o);
            dev_copy(o->UserInfoCharStr, sizeof o->UserInfoCharStr, world_get(p, "user_info"));
            dev_copy(o->StrVersionStr, sizeof o->StrVersionStr, "1");
            break;
        }
        case INFO_SIGNALLEVEL:
        {
            dev_ap ap;
            ((TagSetupDot11SignalLevelInfo *)out)->Dot11InfraSignalLevel = printer_ap(&w, p, &ap) ? ap.signal : 0;
            break;
        }
        case INFO_APSEARCH:
        {
            TagSetupApSearchInfo *o = out;
            dev_ap aps[64];
            memset(o, 0, sizeof *o);
            o->Dot11APSearchSupport = 1;
            o->Dot11APSearchSetBSSIDSupport = 1;
            o->Dot11APSearchcanResultCount = printer_results(&w, in, p, aps, 64);
            break;
        }
        case INFO_SETUPBSSID:
        {
            char bssid[13];
            dev_mac12(world_get(p, "cls_bssid") ? world_get(p, "cls_bssid") : world_get(p, "mac"), bssid);
            dev_copy(((TagSetupUserDot11SetupBssid *)out)->Dot11SetupBssidStr, 13, bssid);
            break;
        }
        case INFO_HOSTNAME:
        {
            TagSetupHostNameInfo *o = out;
            char host[64];
            snprintf(host, sizeof host, "SEL%s", mac12 + (strlen(mac12) > 6 ? strlen(mac12) - 6 : 0));
            memset(o, 0, sizeof *o);
            o->Dns4State = 1;
            dev_copy(o->Dns4HostName, sizeof o->Dns4HostName, world_get(p, "hostname") ? world_get(p, "hostname") : host);
            o->Dns6HostNameSameAsIpv4 = 1;
            dev_copy(o->Dns6HostName, sizeof o->Dns6HostName, o->Dns4HostName);
            o->Llmnr4State = 1;
            dev_copy(o->Llmnr4Name, sizeof o->Llmnr4Name, o->Dns4HostName);
            break;
        }
        case INFO_INFRA:
            fill_infra(&w, p, out);
            break;
        case INFO_DIRECT:
        {
            TagSetupDirectInfo *o = out;
            memset(o, 0, sizeof *o);
            o->Dot11Mode = dot11_mode(p);
            o->Dot11Support = 1;
            ssid_copy(o->Dot11ApmodeSsid, world_get(p, "cls_ssid"));
            o->Dot11ApmodeAuthentication = dev_auth_printer("open");
            o->Dot11ApmodeEncryption = dev_enc_printer("none");
            if (dev_connect_mode(p) == 6)
            {
                ssid_copy(o->Dot11DirectSsid, world_get(p, "ssid"));
            }
            break;
        }
        default:
            rc = CNWIDSS_ERR_NO_SUPPORT;
        }
    }
    world_free(&w);
    return rc;
}

EXPORT int32_t CNWIDSS_GetInfo(void *instance, const char *ip, const char *mac, int32_t flag, void *out)
{
    return get_info(instance, ip, mac, flag, out, 0);
}

EXPORT int32_t CNWIDSS_GetInfoByIpv6(void *instance, const char *ip, const char *mac, int32_t flag, void *out)
{
    return get_info(instance, ip, mac, flag, out, 1);
}

/* Joins the printer to the access point of the infrastructure settings (Dot11Mode infra). */
static void apply_infra(world *w, world_rec *p, const TagSetupInfraInfo *in)
{
    if ((in->Dot11Mode & 4) == 0)
    {
        return;
    }
    char ssid[33], key[257];
    ssid_text(ssid, in->Dot11InfraSsid);
    const char *auth = dev_auth_name(in->Dot11InfraAuthentication);
    if (auth != NULL && strcmp(auth, "wpa3-sae") == 0)
    {
        snprintf(key, sizeof key, "%.*s", 255, in->Dot11InfraWpaPasskey255);
    }
    else if (auth != NULL && strcmp(auth, "wep") == 0)
    {
        snprintf(key, sizeof key, "%.*s", 26, in->Dot11InfraWepKey1);
    }
    else
    {
        snprintf(key, sizeof key, "%.*s", 64, in->Dot11InfraWpaPasskey);
    }
    dev_printer_join(w, p, ssid, key);
    world_set(p, "dhcp", in->DhcpState ? "1" : "0");
}

static int32_t set_info(Instance *in, const char *ip, const char *mac, int32_t flag, const void *data, int v6)
{
    if (data == NULL)
    {
        return CNWIDSS_ERR_PARAM;
    }
    int fd = world_lock();
    world w;
    world_load(&w);
    int32_t rc;
    world_rec *p = target(&w, in, ip, mac, v6, &rc);
    if (p != NULL)
    {
        switch (flag)
        {
        case INFO_INFRA:
            apply_infra(&w, p, data);
            break;
        case INFO_USERINFOSTRING:
        {
            char text[66];
            snprintf(text, sizeof text, "%.*s", 65, ((const TagSetupUserInfoStringInfo *)data)->UserInfoCharStr);
            world_set(p, "user_info", text);
            break;
        }
        case INFO_DEVICE:
        {
            const TagSetupDeviceInfo *d = data;
            char name[194], location[257];
            snprintf(name, sizeof name, "%.*s", 193, d->DeviceName);
            snprintf(location, sizeof location, "%.*s", 256, d->Location);
            world_set(p, "name", name);
            world_set(p, "location", location);
            break;
        }
        default:
            rc = CNWIDSS_ERR_NO_SUPPORT;
        }
        if (rc == CNWIDSS_SUCCESS && world_save(&w) != 0)
        {
            rc = CNWIDSS_ERR_OTHER;
        }
    }
    world_free(&w);
    world_unlock(fd);
    return rc;
}

EXPORT int32_t CNWIDSS_SetInfo(void *instance, const char *ip, const char *mac, int32_t mode, int32_t flag, const void *data)
{
    (void)mode;
    return set_info(instance, ip, mac, flag, data, 0);
}

EXPORT int32_t CNWIDSS_SetInfoByIpv6(void *instance, const char *ip, const char *mac, int32_t mode, int32_t flag, const void *data)
{
    (void)mode;
    return set_info(instance, ip, mac, flag, data, 1);
}

/* The printer searches the access points it sees, narrowed by the parameters set. */
static int32_t ap_search(Instance *in, const char *ip, const char *mac, int32_t setflags,
                         const TagSetupApSearchExecuteWithParamsInfo *params, int v6)
{
    world w;
    world_load(&w);
    int32_t rc;
    world_rec *p = target(&w, in, ip, mac, v6, &rc);
    if (p != NULL && !world_is_true(world_get(p, "ap_search_params"), 1))
    {
        rc = CNWIDSS_ERR_NO_SUPPORT;
    }
    else if (p != NULL)
    {
        dev_ap all[64];
        int n = dev_printer_aps(&w, p, all, 64);
        char ssid[33] = "", bssid[13] = "";
        if (params != NULL)
        {
            ssid_text(ssid, params->Ssid);
            dev_mac12(params->Bssid, bssid);
        }
        in->nresults = 0;
        for (int i = 0; i < n; i++)
        {
            int keep = params == NULL ||
                       (!((setflags & SETFLAG_SSID) && ssid[0] && strcmp(ssid, all[i].ssid) != 0) &&
                        !((setflags & SETFLAG_BSSID) && bssid[0] && strcmp(bssid, all[i].bssid) != 0) &&
                        !((setflags & SETFLAG_CHANNEL24) && dev_band(all[i].channel) == 2 && params->Channel24ghz > 0 &&
                          params->Channel24ghz != all[i].channel) &&
                        !((setflags & SETFLAG_CHANNEL5) && dev_band(all[i].channel) == 4 && params->Channel5ghz > 0 &&
                          params->Channel5ghz != all[i].channel));
            if (keep)
            {
                in->results[in->nresults++] = all[i];
            }
        }
        dev_mac12(world_get(p, "mac"), in->searched_mac);
    }
    world_free(&w);
    return rc;
}

EXPORT int32_t CNWIDSS_ApSearchExecuteWithParams(void *instance, const char *ip, const char *mac, int32_t setflags, const void *params)
{
    return ap_search(instance, ip, mac, setflags, params, 0);
}

static int32_t ap_list(Instance *in, const char *ip, const char *mac, uint32_t count, TagSetupApSearchResultInfo *out, int v6)
{
    if (out == NULL && count > 0)
    {
        return CNWIDSS_ERR_PARAM;
    }
    world w;
    world_load(&w);
    int32_t rc;
    world_rec *p = target(&w, in, ip, mac, v6, &rc);
    if (p != NULL)
    {
        dev_ap aps[64];
        int n = printer_results(&w, in, p, aps, 64);
        for (uint32_t i = 0; i < count; i++)
        {
            TagSetupApSearchResultInfo *o = &out[i];
            memset(o, 0, sizeof *o);
            if ((int)i >= n)
            {
                continue;
            }
            o->Dot11APSearchResultPhyType = aps[i].phy;
            ssid_copy(o->Dot11APSearchResultSsid, aps[i].ssid);
            o->Dot11APSearchResultChannel = aps[i].channel;
            o->Dot11APSearchResultSignalLevel = aps[i].signal;
            dev_copy(o->Dot11APSearchResultBssidStr, 13, aps[i].bssid);
            o->Dot11APSearchResultEncryption = dev_enc_printer(aps[i].enc);
            o->Dot11APSearchResultAuthentication = dev_auth_printer(aps[i].auth);
        }
    }
    world_free(&w);
    return rc;
}

EXPORT int32_t CNWIDSS_GetApSearchInfoList(void *instance, const char *ip, const char *mac, uint32_t count, void *out)
{
    return ap_list(instance, ip, mac, count, out, 0);
}

/* The PC's Wi-Fi adapter nic joins the printer's setup access point; the printer's address there
   comes back in outIp. */
static int32_t connect_cls(Instance *in, world *w, int32_t nic, const uint8_t *ssid_field, const char *bssid, char *outIp)
{
    char ssid[33];
    if (in == NULL || ssid_field == NULL)
    {
        return CNWIDSS_ERR_PARAM;
    }
    ssid_text(ssid, ssid_field);
    world_rec *a = dev_adapter(w, nic);
    if (a == NULL || !world_is_true(world_get(a, "power"), 1))
    {
        return CNWIDSS_ERR_NIC;
    }
    world_rec *p = dev_cls_printer(w, ssid);
    if (p == NULL)
    {
        return CNWIDSS_ERR_CONNECT_SETUPPRINTER;
    }
    /* The printer's setup access point hands out the address: a fixed one can't be kept. */
    if (!world_is_true(world_get(a, "dhcp"), 1))
    {
        return CNWIDSS_ERR_ENABLE_DHCP;
    }
    if (dev_join(w, a, ssid, bssid, NULL) != 0)
    {
        return CNWIDSS_ERR_CONNECT_SETUPPRINTER;
    }
    in->cls_nic = nic;
    if (outIp != NULL)
    {
        strcpy(outIp, world_get(p, "cls_ip") ? world_get(p, "cls_ip") : "192.168.223.1");
    }
    return CNWIDSS_SUCCESS;
}

EXPORT int32_t CNWIDSS_ConnectCLS(void *instance, int32_t nic, const uint8_t *ssid, const char *bssid, char *outIp)
{
    int fd = world_lock();
    world w;
    world_load(&w);
    int32_t rc = connect_cls(instance, &w, nic, ssid, bssid, outIp);
    if (rc == CNWIDSS_SUCCESS && world_save(&w) != 0)
    {
        rc = CNWIDSS_ERR_OTHER;
    }
    world_free(&w);
    world_unlock(fd);
    return rc;
}

/* The adapter leaves the setup access point for the access point given, or the one it was on
   before, or none. */
static int32_t disconnect_cls(Instance *in, world *w, const TagSetupClsConnectInfo *info)
{
    if (in == NULL)
    {
        return CNWIDSS_ERR_PARAM;
    }
    world_rec *a = in->cls_nic ? dev_adapter(w, in->cls_nic) : NULL;
    for (world_rec *r = world_next(w, "adapter", NULL); r && a == NULL; r = world_next(w, "adapter", r))
    {
        if (world_get(r, "previous_ssid") && *world_get(r, "previous_ssid"))
        {
            a = r;
        }
    }
    if (a == NULL)
    {
        return CNWIDSS_ERR_NIC;
    }
    in->cls_nic = 0;
    const char *now = world_get(a, "ssid");
    if ((info == NULL || info->Ssid[0] == 0) && dev_adapter_on(a, NULL) && now != NULL && *now &&
        dev_cls_printer(w, now) == NULL && world_find(w, "ap", "ssid", now) != NULL)
    {
        /* Already back on a network of its own. */
        world_set(a, "previous_ssid", "");
        return CNWIDSS_SUCCESS;
    }
    char previous[128] = "";
    dev_copy(previous, sizeof previous, world_get(a, "previous_ssid"));
    dev_leave(w, a);
    world_set(a, "previous_ssid", "");
    if (info != NULL && info->Ssid[0])
    {
        char ssid[33], key[66];
        ssid_text(ssid, info->Ssid);
        snprintf(key, sizeof key, "%.*s", 65, info->Passkey);
        return dev_join(w, a, ssid, NULL, key) == 0 ? CNWIDSS_SUCCESS : CNWIDSS_ERR_CONNECT_AP;
    }
    if (previous[0])
    {
        /* Windows goes back with the profile it keeps for that network. */
        world_set(a, "ssid", previous);
        world_set(a, "connected", "1");
    }
    return CNWIDSS_SUCCESS;
}

EXPORT int32_t CNWIDSS_DisConnectCLS(void *instance, const TagSetupClsConnectInfo *info)
{
    int fd = world_lock();
    world w;
    world_load(&w);
    int32_t rc = disconnect_cls(instance, &w, info);
    if (rc != CNWIDSS_ERR_PARAM && world_save(&w) != 0)
    {
        rc = CNWIDSS_ERR_OTHER;
    }
    world_free(&w);
    world_unlock(fd);
    return rc;
}

/* Copies n records of size bytes (made by fill) into buf when *ioSize holds them; *ioSize is set
   to the bytes needed either way. */
static int32_t enumerate(void *buf, uint32_t *ioSize, size_t size, int n, const void *records)
{
    if (ioSize == NULL)
    {
        return CNWIDSS_ERR_PARAM;
    }
    uint32_t need = (uint32_t)(size * (size_t)n);
    int32_t rc = CNWIDSS_SUCCESS;
    if (need > 0 && (buf == NULL || *ioSize < need))
    {
        rc = CNWIDSS_ERR_MEMORY;
    }
    else if (need > 0)
    {
        memcpy(buf, records, need);
    }
    *ioSize = need;
    return rc;
}

/* The access point the adapter is joined to, or 0. */
static int adapter_ap(world *w, const world_rec *a, dev_ap *ap)
{
    const char *ssid = world_get(a, "ssid");
    dev_ap all[64];
    int n = dev_pc_aps(w, all, 64);
    for (int i = 0; ssid != NULL && dev_adapter_on(a, NULL) && i < n; i++)
    {
        if (strcmp(all[i].ssid, ssid) == 0)
        {
            *ap = all[i];
            return 1;
        }
    }
    return 0;
}

EXPORT int32_t CNWIDSS_EnumNicInfo(void *buf, uint32_t *ioSize)
{
    world w;
    world_load(&w);
    TagSetupNicInfo recs[32];
    int n = 0;
    for (world_rec *a = world_next(&w, "adapter", NULL); a && n < 32; a = world_next(&w, "adapter", a), n++)
    {
        TagSetupNicInfo *o = &recs[n];
        memset(o, 0, sizeof *o);
        char mac[13], ip[64];
        const char *type = world_get(a, "type");
        int wlan = type != NULL && strcasecmp(type, "wireless") == 0;
        dev_mac12(world_get(a, "mac"), mac);
        dev_copy(o->FriendlyName, sizeof o->FriendlyName, world_get(a, "name"));
        o->NicIndex = (int32_t)world_get_long(a, "index", n + 1);
        dev_copy(o->MacAddressStr, sizeof o->MacAddressStr, mac);
        o->Isv4Dhcp = (uint8_t)world_is_true(world_get(a, "dhcp"), 1);
        o->IsV4Preferred = 1;
        const char *ipv4 = dev_adapter_ipv4(&w, a, ip, sizeof ip);
        dev_copy(o->Ipv4AddressStr, 16, ipv4);
        dev_copy(o->Ipv4NetMaskAddressStr, 16, ipv4 ? (world_get(a, "mask") ? world_get(a, "mask") : "255.255.255.0") : "");
        dev_copy(o->Ipv4RouterAddressStr, 16, world_get(a, "gateway"));
        dev_copy(o->Ipv6AddressStr, 46, world_get(a, "ipv6"));
        o->IsWlan = (uint8_t)wlan;
        dev_ap ap;
        if (wlan && adapter_ap(&w, a, &ap))
        {
            o->IsConnectWlan = 1;
            ssid_copy(o->Dot11Ssid, ap.ssid);
            o->Dot11PhyType = ap.phy;
            o->Dot11SignalLevel = ap.signal;
            o->Dot11Authentication = dev_auth_windows(ap.auth);
            o->Dot11Encryption = dev_enc_windows(ap.enc);
            o->Dot11Channel = ap.channel;
        }
    }
    world_free(&w);
    return enumerate(buf, ioSize, sizeof(TagSetupNicInfo), n, recs);
}

EXPORT int32_t CNWIDSS_EnumProfileInfo(void *buf, uint32_t *ioSize)
{
    world w;
    world_load(&w);
    TagSetupProfileInfo recs[64];
    int n = 0;
    for (world_rec *r = world_next(&w, "profile", NULL); r && n < 64; r = world_next(&w, "profile", r), n++)
    {
        TagSetupProfileInfo *o = &recs[n];
        memset(o, 0, sizeof *o);
        const char *ssid = world_get(r, "ssid");
        const char *password = world_get(r, "password");
        const char *auth = dev_auth(world_get(r, "auth"), password);
        o->HostNicIndex = (int32_t)world_get_long(r, "index", 0);
        dev_copy(o->ProfileName, sizeof o->ProfileName, world_get(r, "name") ? world_get(r, "name") : ssid);
        ssid_copy(o->Dot11Ssid, ssid);
        o->Dot11Authentication = dev_auth_windows(auth);
        o->Dot11Encryption = dev_enc_windows(dev_enc(world_get(r, "encryption"), auth));
        size_t len = password ? strnlen(password, 255) : 0;
        memcpy(o->Dot11Key, password ? password : "", len);
        o->IsPassPhrase = (uint8_t)(len >= 8 && len < 64);
        o->Dot11KeySize = (int32_t)len;
    }
    world_free(&w);
    return enumerate(buf, ioSize, sizeof(TagSetupProfileInfo), n, recs);
}

static int32_t save_connect_info(Instance *in, const char *ip, const char *mac, const char *serial, const char *model)
{
    if (in == NULL || ip == NULL)
    {
        return CNWIDSS_ERR_PARAM;
    }
    char *line = NULL;
    if (asprintf(&line, "ip=%s mac=%s serial=%s model=%s", ip, mac ? mac : "", serial ? serial : "", model ? model : "") < 0)
    {
        return CNWIDSS_ERR_MEMORY;
    }
    char *path = world_path("connect_info.log");
    int rc = append_line(path, line);
    free(path);
    free(line);
    return rc == 0 ? CNWIDSS_SUCCESS : CNWIDSS_ERR_OTHER;
}

EXPORT int32_t CNWIDSS_SaveConnectInfo(void *instance, const char *ip, const char *mac, const char *serial, const char *model)
{
    return save_connect_info(instance, ip, mac, serial, model);
}

EXPORT int32_t CNWIDSS_SaveConnectInfoByIpv6(void *instance, const char *ip, const char *mac, const char *serial, const char *model)
{
    return save_connect_info(instance, ip, mac, serial, model);
}

