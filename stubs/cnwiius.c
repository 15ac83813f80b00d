/*
 * Stand-in for the maker's USB device library x86\cnwiius.dll / x64\cnwiius6.dll (Selnevel.IJ.Setup.Net.Cnwiius,
 * CnwiiusWrapper's NativeMethods), built from its P/Invoke declarations and callers: the list of
 * the USB printers plugged into the PC, the stand-in world's printers with a usb_port (world.h,
 * devices.h), of the manufacturer asked (the MFG of their device ID) and, when one is named, of
 * that product name (the MDL).
 */
#define _GNU_SOURCE
#include "devices.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* CnwiiusError (Selnevel.IJ.Setup.Core ICnwiusWrapper.cs) */
#define CNWIIUS_SUCCESS 0
#define CNWIIUS_ERR_INVALID_PARAMETER (-3)

/* CnwiiusMethods structs (sequential, x64): 40, 56 and 8 bytes. */
typedef struct TagInterfaceInfo
{
    uint8_t ClassGuid[16];
    uint16_t *DeviceInstanceID;
    uint16_t *DevicePath;
    struct TagInterfaceInfo *Next;
} TagInterfaceInfo;

typedef struct TagConnectedDeviceInfo
{
    uint16_t VendorID;
    uint16_t ProductID;
    uint16_t *Manufacturer;
    uint16_t *SerialNumber;
    uint16_t *ProductName;
    uint16_t *InstanceID;
    TagInterfaceInfo *InterfaceInfoList;
    struct TagConnectedDeviceInfo *Next;
} TagConnectedDeviceInfo;

typedef struct
{
    TagConnectedDeviceInfo *ConnectedDeviceList;
} TagConnectedDeviceList;

_Static_assert(sizeof(TagInterfaceInfo) == 40, "TagInterfaceInfo layout");
_Static_assert(sizeof(TagConnectedDeviceInfo) == 56, "TagConnectedDeviceInfo layout");

/* GUID_DEVINTERFACE_USBPRINT {28d78fad-5a12-11d1-ae5b-0000f803a8c2}, as laid out in memory. */
static const uint8_t usbprint_guid[16] = {0xad, 0x8f, 0xd7, 0x28, 0x12, 0x5a, 0xd1, 0x11,
                                          0xae, 0x5b, 0x00, 0x00, 0xf8, 0x03, 0xa8, 0xc2};

/* The value of tag ("MFG", "MDL") in an IEEE-1284 device ID, also under its long name. */
static char *id_field(const char *id, const char *tag, const char *long_tag)
{
    for (const char *p = id; p && *p;)
    {
        const char *end = strchr(p, ';');
        size_t n = end ? (size_t)(end - p) : strlen(p);
        const char *colon = memchr(p, ':', n);
        if (colon != NULL)
        {
            const char *key = p;
            size_t k = (size_t)(colon - p);
            while (k > 0 && *key == ' ')
            {
                key++;
                k--;
            }
            if ((strlen(tag) == k && strncasecmp(key, tag, k) == 0) || (strlen(long_tag) == k && strncasecmp(key, long_tag, k) == 0))
            {
                return strndup(colon + 1, (size_t)(p + n - (colon + 1)));
            }
        }
        p = end ? end + 1 : NULL;
    }
    return NULL;
}

static void free_device(TagConnectedDeviceInfo *d)
{
    if (d == NULL)
    {
        return;
    }
    for (TagInterfaceInfo *i = d->InterfaceInfoList, *next; i; i = next)
    {
        next = i->Next;
        free(i->DeviceInstanceID);
        free(i->DevicePath);
        free(i);
    }
    free(d->Manufacturer);
    free(d->SerialNumber);
    free(d->ProductName);
    free(d->InstanceID);
    free(d);
}

static TagConnectedDeviceInfo *device_of(world_rec *p, const char *mfg, const char *mdl)
{
    TagConnectedDeviceInfo *d = calloc(1, sizeof *d);
    TagInterfaceInfo *i = calloc(1, sizeof *i);
    if (d == NULL || i == NULL)
    {
        free(d);
        free(i);
        return NULL;
    }
    const char *serial = world_get(p, "serial");
    d->VendorID = (uint16_t)world_get_long(p, "usb_vid", 0);
    d->ProductID = (uint16_t)world_get_long(p, "usb_pid", 0);
    char *instance = NULL, *path = NULL;
    if (asprintf(&instance, "USB\\VID_%04X&PID_%04X\\%s", d->VendorID, d->ProductID, serial ? serial : "") < 0)
    {
        instance = NULL;
    }
    if (asprintf(&path, "\\\\?\\usb#vid_%04x&pid_%04x#%s#{28d78fad-5a12-11d1-ae5b-0000f803a8c2}", d->VendorID,
                 d->ProductID, serial ? serial : "") < 0)
    {
        path = NULL;
    }
    d->Manufacturer = u2w(mfg, NULL);
    d->SerialNumber = u2w(serial ? serial : "", NULL);
    d->ProductName = u2w(mdl ? mdl : "", NULL);
    d->InstanceID = u2w(instance ? instance : "", NULL);
    memcpy(i->ClassGuid, usbprint_guid, 16);
    i->DeviceInstanceID = u2w(instance ? instance : "", NULL);
    i->DevicePath = u2w(path ? path : "", NULL);
    d->InterfaceInfoList = i;
    free(instance);
    free(path);
    return d;
}

EXPORT int32_t CNWIIUS_QueryDeviceList(const uint16_t *deviceName, const uint16_t *manufacturer, TagConnectedDeviceList **out)
{
    if (out == NULL)
    {
        return CNWIIUS_ERR_INVALID_PARAMETER;
    }
    *out = NULL;
    char *name = w2u(deviceName);
    char *maker = w2u(manufacturer);
    TagConnectedDeviceList *list = calloc(1, sizeof *list);
    TagConnectedDeviceInfo **tail = list ? &list->ConnectedDeviceList : NULL;
    world w;
    world_load(&w);
    for (world_rec *p = world_next(&w, "printer", NULL); p && tail; p = world_next(&w, "printer", p))
    {
        const char *port = world_get(p, "usb_port");
        if (port == NULL || *port == '\0')
        {
            continue;
        }
        char *id = dev_device_id(p);
        char *mfg = id_field(id, "MFG", "MANUFACTURER");
        char *mdl = id_field(id, "MDL", "MODEL");
        if ((maker == NULL || *maker == '\0' || (mfg != NULL && strcasecmp(mfg, maker) == 0)) &&
            (name == NULL || *name == '\0' || (mdl != NULL && strcasecmp(mdl, name) == 0)))
        {
            *tail = device_of(p, mfg ? mfg : "", mdl);
            if (*tail != NULL)
            {
                tail = &(*tail)->Next;
            }
        }
        free(mfg);
        free(mdl);
        free(id);
    }
    world_free(&w);
    free(name);
    free(maker);
    *out = list;
    return CNWIIUS_SUCCESS;
}

EXPORT int32_t CNWIIUS_ReleaseDeviceList(TagConnectedDeviceList *list)
{
    if (list == NULL)
    {
        return CNWIIUS_ERR_INVALID_PARAMETER;
    }
    for (TagConnectedDeviceInfo *d = list->ConnectedDeviceList, *next; d; d = next)
    {
        next = d->Next;
        free_device(d);
    }
    free(list);
    return CNWIIUS_SUCCESS;
}

/* The world's USB devices are always enumerated afresh by the next query. */
EXPORT int32_t CNWIIUS_ReenumerateUsbDevices(void)
{
    return CNWIIUS_SUCCESS;
}
