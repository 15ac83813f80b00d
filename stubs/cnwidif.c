/*
 * Stand-in for the maker's Wi-Fi and network-interface library x86\cnwidif.dll / x64\cnwidif6.dll
 * (Selnevel.IJ.Setup.Net.Cnwidif, CnwidifWrapper's NativeMethods), built from its P/Invoke declarations and callers. It
 * answers from the PC of the stand-in world (world.h, devices.h): its adapters ([adapter]) with
 * their addresses and routers, the access points its Wi-Fi sees ([ap], and the setup access
 * points of printers in cableless setup mode), its saved Wi-Fi profiles ([profile]). Connecting
 * an adapter to an access point is refused when the password isn't the access point's (without
 * one, the saved profile's is used); a lasting (not temporary) connection saves its profile.
 * Disconnecting and the DHCP lease act on the world. A list comes back as a count (negative: an error) and an array the instance keeps until
 * its next call of the same kind.
 */
#define _GNU_SOURCE
#include "devices.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* CnwidifError (Selnevel.IJ.Setup.Core CnwidifEnums.cs) */
#define CNWIDIF_SUCCESS 0
#define CNWIDIF_ERR_PARAM (-1)
#define CNWIDIF_ERR_OTHER (-2)
#define CNWIDIF_ERR_TIMEOUT (-3)

/* CnwidifMethods structures (sequential, ANSI strings, one-byte bools). */
typedef struct
{
    uint32_t IfIndex;
    char MacAddressStr[13];
    uint8_t IsEnable;
    uint8_t IsIpv4Enable;
    uint8_t IsDhcpv4Enable;
    uint32_t Ipv4AddressCount;
    void *Ipv4AddressList;
    uint32_t Ipv4RouterCount;
    void *Ipv4RouterList;
    uint8_t IsIpv6Enable;
    uint32_t Ipv6AddressCount;
    void *Ipv6AddressList;
    uint32_t Ipv6RouterCount;
    void *Ipv6RouterList;
    uint8_t IsWlan;
    uint8_t IsPowerOnWlan;
    uint8_t IsConnectWlan;
    uint8_t ConnectSsid[33];
    uint32_t ConnectChannel;
    uint8_t IsBluetooth;
} TagIfInfo;

typedef struct
{
    char Ipv4AddressStr[16];
    char Ipv4NetMaskAddressStr[16];
    uint8_t IsDhcpv4Enable;
} TagIpv4AddressInfo;

typedef struct
{
    char Ipv4RouterAddressStr[16];
    uint8_t IsDhcpv4Enable;
} TagIpv4RouterInfo;

typedef struct
{
    char Ipv6AddressStr[46];
    uint32_t Ipv6PrefixLength;
} TagIpv6AddressInfo;

typedef struct
{
    char Ipv6RouterAddressStr[46];
} TagIpv6RouterInfo;

typedef struct
{
    uint8_t Ssid[33];
    char BssidStr[13];
    uint32_t Channel;
    int32_t Rssi;
    int32_t Noise;
} TagApInfo;
_Static_assert(sizeof(TagIfInfo) == 128, "TagIfInfo");
_Static_assert(sizeof(TagIpv4AddressInfo) == 33, "TagIpv4AddressInfo");
_Static_assert(sizeof(TagIpv4RouterInfo) == 17, "TagIpv4RouterInfo");
_Static_assert(sizeof(TagIpv6AddressInfo) == 52, "TagIpv6AddressInfo");
_Static_assert(sizeof(TagIpv6RouterInfo) == 46, "TagIpv6RouterInfo");
_Static_assert(sizeof(TagApInfo) == 60, "TagApInfo");

/* One adapter's record with its address and router arrays. */
typedef struct
{
    TagIpv4AddressInfo v4;
    TagIpv4RouterInfo router;
    TagIpv6AddressInfo v6;
} Addresses;

typedef struct
{
    uint32_t timeouts[5];
    TagIfInfo *ifs;
    Addresses *addresses;
    TagApInfo *aps;
} Instance;

EXPORT void *CNWIDIF_CreateInstance(void)
{
    return calloc(1, sizeof(Instance));
}

EXPORT void CNWIDIF_DestroyInstance(void *instance)
{
    Instance *in = instance;
    if (in != NULL)
    {
        free(in->ifs);
        free(in->addresses);
        free(in->aps);
        free(in);
    }
}

EXPORT int32_t CNWIDIF_SetTimeout(void *instance, uint32_t millis, int32_t code)
{
    Instance *in = instance;
    if (in == NULL || code < 1 || code > 4)
    {
        return CNWIDIF_ERR_PARAM;
    }
    in->timeouts[code] = millis;
    return CNWIDIF_SUCCESS;
}

static int is_wlan(const world_rec *a)
{
    const char *type = world_get(a, "type");
    return type != NULL && strcasecmp(type, "wireless") == 0;
}

static void ssid_text(char out[33], const uint8_t *field)
{
    memset(out, 0, 33);
    if (field != NULL)
    {
        memcpy(out, field, 32);
    }
}

/* The access point the adapter is joined to, or 0. */
static int joined_ap(world *w, const world_rec *a, dev_ap *ap)
{
    dev_ap all[64];
    int n = dev_pc_aps(w, all, 64);
    const char *ssid = world_get(a, "ssid");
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

EXPORT int32_t CNWIDIF_GetIfInfo(void *instance, TagIfInfo **out)
{
    Instance *in = instance;
    if (in == NULL || out == NULL)
    {
        return CNWIDIF_ERR_PARAM;
    }
    *out = NULL;
    free(in->ifs);
    free(in->addresses);
    world w;
    world_load(&w);
    int n = 0;
    for (world_rec *a = world_next(&w, "adapter", NULL); a; a = world_next(&w, "adapter", a))
    {
        n++;
    }
    in->ifs = calloc((size_t)n + 1, sizeof *in->ifs);
    in->addresses = calloc((size_t)n + 1, sizeof *in->addresses);
    int i = 0;
    for (world_rec *a = world_next(&w, "adapter", NULL); a && in->ifs && in->addresses; a = world_next(&w, "adapter", a), i++)
    {
        TagIfInfo *o = &in->ifs[i];
        Addresses *ad = &in->addresses[i];
        char mac[13], ip[64];
        int wlan = is_wlan(a), power = world_is_true(world_get(a, "power"), 1), dhcp = world_is_true(world_get(a, "dhcp"), 1);
        dev_mac12(world_get(a, "mac"), mac);
        o->IfIndex = (uint32_t)world_get_long(a, "index", i + 1);
        dev_copy(o->MacAddressStr, sizeof o->MacAddressStr, mac);
        o->IsEnable = (uint8_t)(wlan || power);
        o->IsDhcpv4Enable = (uint8_t)dhcp;
        /* IPv4 is bound to an adapter whether or not it is connected (a free Wi-Fi adapter may
           still be used for cableless setup); its addresses come with a connection. */
        o->IsIpv4Enable = 1;
        const char *ipv4 = dev_adapter_on(a, NULL) ? dev_adapter_ipv4(&w, a, ip, sizeof ip) : NULL;
        if (ipv4 != NULL)
        {
            dev_copy(ad->v4.Ipv4AddressStr, 16, ipv4);
            dev_copy(ad->v4.Ipv4NetMaskAddressStr, 16, world_get(a, "mask") ? world_get(a, "mask") : "255.255.255.0");
            ad->v4.IsDhcpv4Enable = (uint8_t)dhcp;
            o->Ipv4AddressCount = 1;
            o->Ipv4AddressList = &ad->v4;
            if (world_get(a, "gateway") != NULL && *world_get(a, "gateway"))
            {
                dev_copy(ad->router.Ipv4RouterAddressStr, 16, world_get(a, "gateway"));
                ad->router.IsDhcpv4Enable = (uint8_t)dhcp;
                o->Ipv4RouterCount = 1;
                o->Ipv4RouterList = &ad->router;
            }
        }
        const char *ipv6 = world_get(a, "ipv6");
        if (dev_adapter_on(a, NULL) && ipv6 != NULL && *ipv6)
        {
            o->IsIpv6Enable = 1;
            dev_copy(ad->v6.Ipv6AddressStr, 46, ipv6);
            ad->v6.Ipv6PrefixLength = 64;
            o->Ipv6AddressCount = 1;
            o->Ipv6AddressList = &ad->v6;
        }
        o->IsWlan = (uint8_t)wlan;
        o->IsPowerOnWlan = (uint8_t)(wlan && power);
        dev_ap ap;
        if (wlan && joined_ap(&w, a, &ap))
        {
            o->IsConnectWlan = 1;
            memcpy(o->ConnectSsid, ap.ssid, strnlen(ap.ssid, 32));
            o->ConnectChannel = (uint32_t)ap.channel;
        }
    }
    world_free(&w);
    if (in->ifs == NULL || in->addresses == NULL)
    {
        return CNWIDIF_ERR_OTHER;
    }
    *out = in->ifs;
    return n;
}

/* The Wi-Fi adapter ifIndex, powered on, or NULL. */
static world_rec *wlan_adapter(world *w, uint32_t ifIndex)
{
    world_rec *a = dev_adapter(w, ifIndex);
    return a != NULL && is_wlan(a) && world_is_true(world_get(a, "power"), 1) ? a : NULL;
}

/* The access points the adapter sees, all or those of the ssid. */
static int seen_aps(world *w, uint32_t ifIndex, const uint8_t *ssid_field, dev_ap *out, int max)
{
    char ssid[33];
    ssid_text(ssid, ssid_field);
    if (wlan_adapter(w, ifIndex) == NULL)
    {
        return -1;
    }
    dev_ap all[64];
    int n = dev_pc_aps(w, all, 64), m = 0;
    for (int i = 0; i < n && m < max; i++)
    {
        if (ssid[0] == '\0' || strcmp(ssid, all[i].ssid) == 0)
        {
            out[m++] = all[i];
        }
    }
    return m;
}

EXPORT int32_t CNWIDIF_GetApInfo(void *instance, uint32_t ifIndex, const uint8_t *ssid, TagApInfo **out)
{
    Instance *in = instance;
    if (in == NULL || out == NULL)
    {
        return CNWIDIF_ERR_PARAM;
    }
    *out = NULL;
    world w;
    world_load(&w);
    dev_ap aps[64];
    int n = seen_aps(&w, ifIndex, ssid, aps, 64);
    world_free(&w);
    if (n < 0)
    {
        return CNWIDIF_ERR_PARAM;
    }
    free(in->aps);
    in->aps = calloc((size_t)n + 1, sizeof *in->aps);
    if (in->aps == NULL)
    {
        return CNWIDIF_ERR_OTHER;
    }
    for (int i = 0; i < n; i++)
    {
        TagApInfo *o = &in->aps[i];
        memcpy(o->Ssid, aps[i].ssid, strnlen(aps[i].ssid, 32));
        dev_copy(o->BssidStr, sizeof o->BssidStr, aps[i].bssid);
        o->Channel = (uint32_t)aps[i].channel;
        /* Signal 0-100 as dBm: 100 is -50, 0 is -100. */
        o->Rssi = aps[i].signal / 2 - 100;
        o->Noise = -95;
    }
    *out = in->aps;
    return n;
}

/* The saved profile of the ssid (for the adapter, or for any), or NULL. */
static world_rec *profile_of(world *w, uint32_t ifIndex, const char *ssid)
{
    for (world_rec *r = world_next(w, "profile", NULL); r; r = world_next(w, "profile", r))
    {
        long index = world_get_long(r, "index", 0);
        const char *s = world_get(r, "ssid");
        if (s != NULL && strcmp(s, ssid) == 0 && (index == 0 || index == (long)ifIndex))
        {
            return r;
        }
    }
    return NULL;
}

/* Runs change on the world under its lock and saves it when change succeeds. */
static int32_t change_world(int32_t (*change)(world *w, void *arg), void *arg)
{
    int fd = world_lock();
    world w;
    world_load(&w);
    int32_t rc = change(&w, arg);
    if (rc == CNWIDIF_SUCCESS && world_save(&w) != 0)
    {
        rc = CNWIDIF_ERR_OTHER;
    }
    world_free(&w);
    world_unlock(fd);
    return rc;
}

typedef struct
{
    uint32_t ifIndex;
    char ssid[33];
    const char *bssid;
    const char *password;
    int32_t temporary;
} Connect;

static int32_t connect_ap(world *w, void *arg)
{
    Connect *c = arg;
    world_rec *a = wlan_adapter(w, c->ifIndex);
    if (a == NULL || c->ssid[0] == '\0')
    {
        return CNWIDIF_ERR_PARAM;
    }
    /* Without a password Windows uses the profile it keeps for the network. */
    const char *password = c->password;
    char saved[257] = "";
    if (password == NULL || *password == '\0')
    {
        dev_copy(saved, sizeof saved, world_get(profile_of(w, c->ifIndex, c->ssid), "password"));
        password = saved;
    }
    int rc = dev_join(w, a, c->ssid, c->bssid, password);
    if (rc == DEV_NO_AP)
    {
        return CNWIDIF_ERR_TIMEOUT;
    }
    if (rc != 0)
    {
        return CNWIDIF_ERR_OTHER;
    }
    dev_ap aps[64];
    int n = dev_pc_aps(w, aps, 64);
    for (int i = 0; !c->temporary && i < n; i++)
    {
        /* A lasting connection to an access point keeps its profile. */
        if (strcmp(aps[i].ssid, c->ssid) == 0 && aps[i].printer == NULL && profile_of(w, c->ifIndex, c->ssid) == NULL)
        {
            world_rec *p = world_add(w, "profile");
            if (p != NULL)
            {
                world_set(p, "ssid", c->ssid);
                world_set(p, "auth", aps[i].auth);
                world_set(p, "encryption", aps[i].enc);
                world_set(p, "password", password);
            }
            break;
        }
    }
    return CNWIDIF_SUCCESS;
}

EXPORT int32_t CNWIDIF_ConnectAp(void *instance, uint32_t ifIndex, const uint8_t *ssid, const char *bssid, const char *password, int32_t isTemporary)
{
    if (instance == NULL || ssid == NULL)
    {
        return CNWIDIF_ERR_PARAM;
    }
    Connect c = {ifIndex, "", bssid, password, isTemporary};
    ssid_text(c.ssid, ssid);
    return change_world(connect_ap, &c);
}

typedef struct
{
    uint32_t ifIndex;
    int what;
} Act;

enum { ACT_DISCONNECT, ACT_LEASE };

static int32_t act(world *w, void *arg)
{
    Act *x = arg;
    world_rec *a = dev_adapter(w, x->ifIndex);
    char ip[64];
    if (a == NULL)
    {
        return CNWIDIF_ERR_PARAM;
    }
    switch (x->what)
    {
    case ACT_DISCONNECT:
        if (!is_wlan(a))
        {
            return CNWIDIF_ERR_PARAM;
        }
        dev_leave(w, a);
        return CNWIDIF_SUCCESS;
    default:
        /* A lease needs DHCP on and a network that hands out addresses. */
        if (!world_is_true(world_get(a, "dhcp"), 1))
        {
            return CNWIDIF_ERR_OTHER;
        }
        return dev_adapter_on(a, NULL) && dev_adapter_ipv4(w, a, ip, sizeof ip) ? CNWIDIF_SUCCESS : CNWIDIF_ERR_TIMEOUT;
    }
}

static int32_t act_on(void *instance, uint32_t ifIndex, int what)
{
    if (instance == NULL)
    {
        return CNWIDIF_ERR_PARAM;
    }
    Act x = {ifIndex, what};
    return change_world(act, &x);
}

EXPORT int32_t CNWIDIF_DisconnectAp(void *instance, uint32_t ifIndex) { return act_on(instance, ifIndex, ACT_DISCONNECT); }
EXPORT int32_t CNWIDIF_DhcpV4LeaseObtain(void *instance, uint32_t ifIndex) { return act_on(instance, ifIndex, ACT_LEASE); }

