/*
 * Stand-in for the maker's printer search library x86\cnwidsd.dll / x64\cnwidsd6.dll (Selnevel.IJ.Setup.Net.Cnwidsd,
 * CnwidsdWrapper's NativeMethods), built from its P/Invoke declarations and callers. A search
 * answers from the printers of the stand-in world (world.h, devices.h) that are on the PC's
 * network and answer the community read from the world's "community" file: all of them
 * (broadcast, ip NULL) or the one at the IPv4/IPv6 address asked, each through the callback,
 * before the call returns.
 */
#define _GNU_SOURCE
#include "devices.h"

#include <stdlib.h>
#include <string.h>

/* CnwidsdError (Selnevel.IJ.Setup.Core CnwidsdEnums.cs) */
#define CNWNSCH_SUCCESS 0
#define CNWNSCH_ERR_PARAM (-1)
#define CNWNSCH_ERR_RECV_TIMEOUT (-6)

/* CnwidsdMethods.TagSearchPrinterInfo (sequential, ANSI): 1676 bytes. */
typedef struct
{
    int32_t NicIndex;
    char IpAddressStr[46];
    char MacAddressStr[13];
    char SerialNumberStr[65];
    char ModelName[256];
    int32_t DeviceType;
    int32_t CurrentConnectMode;
    char DeviceId[1024];
    char BonjourName[256];
    uint8_t IsUnicast;
    uint8_t IsSameSegment;
} TagSearchPrinterInfo;

_Static_assert(sizeof(TagSearchPrinterInfo) == 1676, "TagSearchPrinterInfo layout");

typedef void (*SearchCallback)(void *arg, TagSearchPrinterInfo *info);

typedef struct
{
    char community[256];
    uint32_t options[9];
} Instance;

EXPORT void *CNWNSCH_CreateInstance(void)
{
    Instance *in = calloc(1, sizeof *in);
    if (in != NULL)
    {
        strcpy(in->community, "public");
    }
    return in;
}

EXPORT void CNWNSCH_DestroyInstance(void *instance)
{
    free(instance);
}

EXPORT int32_t CNWNSCH_OptSetting(void *instance, int32_t flag, uint32_t value)
{
    Instance *in = instance;
    /* CnwidsdSettingFlag: 1 and 3 to 8; 2 is not a setting. */
    if (in == NULL || flag < 1 || flag > 8 || flag == 2)
    {
        return CNWNSCH_ERR_PARAM;
    }
    in->options[flag] = value;
    return CNWNSCH_SUCCESS;
}

EXPORT int32_t CNWNSCH_SetCommunityNameByFile(void *instance)
{
    Instance *in = instance;
    if (in == NULL)
    {
        return CNWNSCH_ERR_PARAM;
    }
    dev_community_file(in->community, sizeof in->community);
    return CNWNSCH_SUCCESS;
}

static void fill(TagSearchPrinterInfo *r, world_rec *p, int v6, int nic, int unicast)
{
    memset(r, 0, sizeof *r);
    char mac[13];
    dev_mac12(world_get(p, "mac"), mac);
    char *id = dev_device_id(p);
    const char *model = world_get(p, "model");
    const char *bonjour = world_get(p, "bonjour");
    r->NicIndex = nic;
    dev_copy(r->IpAddressStr, sizeof r->IpAddressStr, world_get(p, v6 ? "ipv6" : "ip"));
    dev_copy(r->MacAddressStr, sizeof r->MacAddressStr, mac);
    dev_copy(r->SerialNumberStr, sizeof r->SerialNumberStr, world_get(p, "serial"));
    dev_copy(r->ModelName, sizeof r->ModelName, model);
    r->DeviceType = (int32_t)world_get_long(p, "device_type", 3);
    r->CurrentConnectMode = dev_connect_mode(p);
    dev_copy(r->DeviceId, sizeof r->DeviceId, id);
    dev_copy(r->BonjourName, sizeof r->BonjourName, bonjour ? bonjour : model);
    r->IsUnicast = (uint8_t)unicast;
    r->IsSameSegment = 1;
    free(id);
}

static int32_t search(Instance *in, const char *ip, SearchCallback cb, void *arg, int v6)
{
    if (in == NULL)
    {
        return CNWNSCH_ERR_PARAM;
    }
    int unicast = ip != NULL && *ip != '\0';
    world w;
    world_load(&w);
    int n = 0;
    for (world_rec *p = world_next(&w, "printer", NULL); p; p = world_next(&w, "printer", p))
    {
        const char *addr = world_get(p, v6 ? "ipv6" : "ip");
        int nic = dev_route(&w, p);
        if (addr == NULL || *addr == '\0' || nic < 0 || !dev_community_ok(p, in->community) ||
            (unicast && strcasecmp(addr, ip) != 0))
        {
            continue;
        }
        /* The wrapper copies the record in the callback: it may not keep it. */
        TagSearchPrinterInfo found;
        fill(&found, p, v6, nic, unicast);
        n++;
        if (cb != NULL)
        {
            cb(arg, &found);
        }
    }
    world_free(&w);
    /* A printer asked by address that doesn't answer leaves the search to time out. */
    return unicast && n == 0 ? CNWNSCH_ERR_RECV_TIMEOUT : CNWNSCH_SUCCESS;
}

EXPORT int32_t CNWNSCH_Search(void *instance, const char *ipv4, SearchCallback cb, void *arg)
{
    return search(instance, ipv4, cb, arg, 0);
}

EXPORT int32_t CNWNSCH_SearchByIpv6(void *instance, const char *ipv6, SearchCallback cb, void *arg)
{
    return search(instance, ipv6, cb, arg, 1);
}

