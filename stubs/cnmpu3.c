/*
 * Stand-in for the maker's printer command-channel library x86\cnmpu3.dll / x64\cnmpu3.dll (008,
 * Cnmpu3Wrapper's NativeMethods, Cdecl), built from its P/Invoke declarations and callers. A
 * handle talks to one USB printer of the stand-in world (world.h, devices.h), chosen by its port
 * (pu3SetPortName), by a print queue whose port it is (pu3SetPrinterName: <world>/queues/<name>/
 * port) or by the device record of pu3EnumDeviceInfo (pu3SetDeviceInfo); pu3GetDeviceID reads
 * the printer's IEEE-1284 device ID. Commands written to the printer are kept in the world's
 * usb_commands.log; the printer answers them with nothing.
 */
#define _GNU_SOURCE
#include "devices.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Cnmpu3Error (018 ICnmpu3Wrapper.cs) */
#define CNMPU3_SUCCESS 0
#define CNMPU3_ERR_INVALID_HANDLE (-3)
#define CNMPU3_ERR_INVALID_OPERATION (-4)
#define CNMPU3_ERR_FAILED_TO_CONNECT (-7)
#define CNMPU3_ERR_INVALID_PARAMETER (-14)
#define CNMPU3_ERR_INSUFFICIENT_BUFFER (-16)

/* Cnmpu3Method structs (Pack = 1): 32 and 16 bytes. */
typedef struct __attribute__((packed))
{
    uint16_t *ModelName;
    uint16_t *ParentName;
    int32_t DevInfoSize;
    int32_t InterfaceCount;
    void *InterfaceList;
} TagDeviceInfo;

typedef struct __attribute__((packed))
{
    uint16_t *DevicePath;
    uint16_t *DeviceInstanceID;
} TagInterfaceInfo;

_Static_assert(sizeof(TagDeviceInfo) == 32, "TagDeviceInfo layout");
_Static_assert(sizeof(TagInterfaceInfo) == 16, "TagInterfaceInfo layout");

typedef struct
{
    char *port;
    char *url;
} Handle;

EXPORT void *pu3Open(void)
{
    return calloc(1, sizeof(Handle));
}

EXPORT int32_t pu3Close(void *handle)
{
    Handle *h = handle;
    if (h == NULL)
    {
        return CNMPU3_ERR_INVALID_HANDLE;
    }
    free(h->port);
    free(h->url);
    free(h);
    return CNMPU3_SUCCESS;
}

static int32_t set_text(char **field, const uint16_t *value)
{
    if (value == NULL)
    {
        return CNMPU3_ERR_INVALID_PARAMETER;
    }
    free(*field);
    *field = w2u(value);
    return CNMPU3_SUCCESS;
}

EXPORT int32_t pu3SetUrl(void *handle, const uint16_t *url)
{
    Handle *h = handle;
    return h == NULL ? CNMPU3_ERR_INVALID_HANDLE : set_text(&h->url, url);
}

EXPORT int32_t pu3SetPortName(void *handle, const uint16_t *port)
{
    Handle *h = handle;
    return h == NULL ? CNMPU3_ERR_INVALID_HANDLE : set_text(&h->port, port);
}

/* A print queue stands for its port. */
EXPORT int32_t pu3SetPrinterName(void *handle, const uint16_t *printer)
{
    Handle *h = handle;
    if (h == NULL)
    {
        return CNMPU3_ERR_INVALID_HANDLE;
    }
    char *name = w2u(printer);
    char *dir = name ? queue_dir(name) : NULL;
    char *file = NULL;
    char *port = NULL;
    if (dir != NULL && asprintf(&file, "%s/port", dir) >= 0)
    {
        port = read_file(file, NULL);
    }
    free(file);
    free(dir);
    free(name);
    if (port == NULL)
    {
        return CNMPU3_ERR_INVALID_PARAMETER;
    }
    port[strcspn(port, "\r\n")] = '\0';
    free(h->port);
    h->port = port;
    return CNMPU3_SUCCESS;
}

/* The printer on the handle's port, or NULL. */
static world_rec *printer_of(world *w, Handle *h)
{
    return h->port ? dev_usb_printer(w, h->port) : NULL;
}

EXPORT int32_t pu3GetDeviceID(void *handle, char *buf, int32_t *ioSize)
{
    Handle *h = handle;
    if (h == NULL)
    {
        return CNMPU3_ERR_INVALID_HANDLE;
    }
    if (ioSize == NULL)
    {
        return CNMPU3_ERR_INVALID_PARAMETER;
    }
    if (h->port == NULL)
    {
        return CNMPU3_ERR_INVALID_OPERATION;
    }
    world w;
    world_load(&w);
    world_rec *p = printer_of(&w, h);
    char *id = p ? dev_device_id(p) : NULL;
    world_free(&w);
    if (id == NULL)
    {
        return CNMPU3_ERR_FAILED_TO_CONNECT;
    }
    int32_t n = (int32_t)strlen(id);
    int32_t rc = CNMPU3_SUCCESS;
    if (buf == NULL || *ioSize < n)
    {
        rc = CNMPU3_ERR_INSUFFICIENT_BUFFER;
    }
    else
    {
        memcpy(buf, id, (size_t)n);
    }
    *ioSize = n;
    free(id);
    return rc;
}

/* The USB printers as device records: each record's strings and its one interface follow the
   records in the same block. The parent name is the device instance ID cnwiius gives. */
EXPORT int32_t pu3EnumDeviceInfo(void *buf, uint32_t *ioSize, uint32_t *count)
{
    if (ioSize == NULL || count == NULL)
    {
        return CNMPU3_ERR_INVALID_PARAMETER;
    }
    world w;
    world_load(&w);
    int n = 0;
    char *model[256], *parent[256], *path[256];
    for (world_rec *p = world_next(&w, "printer", NULL); p && n < 256; p = world_next(&w, "printer", p))
    {
        const char *port = world_get(p, "usb_port");
        if (port == NULL || *port == '\0')
        {
            continue;
        }
        const char *serial = world_get(p, "serial");
        unsigned vid = (unsigned)world_get_long(p, "usb_vid", 0), pid = (unsigned)world_get_long(p, "usb_pid", 0);
        model[n] = strdup(world_get(p, "model") ? world_get(p, "model") : "");
        if (asprintf(&parent[n], "USB\\VID_%04X&PID_%04X\\%s", vid, pid, serial ? serial : "") < 0)
        {
            parent[n] = strdup("");
        }
        if (asprintf(&path[n], "\\\\?\\usb#vid_%04x&pid_%04x#%s#%s", vid, pid, serial ? serial : "", port) < 0)
        {
            path[n] = strdup("");
        }
        n++;
    }
    world_free(&w);
    size_t need = sizeof(TagDeviceInfo) * (size_t)n;
    for (int i = 0; i < n; i++)
    {
        need += sizeof(TagInterfaceInfo) + 2 * (strlen(model[i]) + 1 + 2 * (strlen(parent[i]) + 1) + strlen(path[i]) + 1);
    }
    int32_t rc = CNMPU3_SUCCESS;
    if (n > 0 && (buf == NULL || *ioSize < need))
    {
        rc = CNMPU3_ERR_INSUFFICIENT_BUFFER;
    }
    else if (n > 0)
    {
        TagDeviceInfo *recs = buf;
        char *next = (char *)buf + sizeof(TagDeviceInfo) * (size_t)n;
#define PUT(dst, s)                                                    \
    do                                                                 \
    {                                                                  \
        size_t len_ = strlen(s) + 1;                                   \
        u2w_buf((s), (uint16_t *)(void *)next, len_);                  \
        (dst) = (uint16_t *)(void *)next;                              \
        next += 2 * len_;                                              \
    } while (0)
        for (int i = 0; i < n; i++)
        {
            TagInterfaceInfo *ifc = (TagInterfaceInfo *)(void *)next;
            next += sizeof *ifc;
            char *start = (char *)ifc;
            PUT(recs[i].ModelName, model[i]);
            PUT(recs[i].ParentName, parent[i]);
            PUT(ifc->DevicePath, path[i]);
            PUT(ifc->DeviceInstanceID, parent[i]);
            recs[i].InterfaceCount = 1;
            recs[i].InterfaceList = ifc;
            recs[i].DevInfoSize = (int32_t)(sizeof(TagDeviceInfo) + (size_t)(next - start));
        }
#undef PUT
    }
    *ioSize = (uint32_t)need;
    *count = (uint32_t)n;
    for (int i = 0; i < n; i++)
    {
        free(model[i]);
        free(parent[i]);
        free(path[i]);
    }
    return rc;
}

/* The device record picks the printer: its interface path ends with the printer's port. */
EXPORT int32_t pu3SetDeviceInfo(void *handle, const TagDeviceInfo *info)
{
    Handle *h = handle;
    if (h == NULL)
    {
        return CNMPU3_ERR_INVALID_HANDLE;
    }
    if (info == NULL || info->InterfaceCount < 1 || info->InterfaceList == NULL)
    {
        return CNMPU3_ERR_INVALID_PARAMETER;
    }
    char *path = w2u(((const TagInterfaceInfo *)info->InterfaceList)->DevicePath);
    char *hash = path ? strrchr(path, '#') : NULL;
    if (hash == NULL)
    {
        free(path);
        return CNMPU3_ERR_INVALID_PARAMETER;
    }
    free(h->port);
    h->port = strdup(hash + 1);
    free(path);
    return CNMPU3_SUCCESS;
}

EXPORT int32_t pu3Write(void *handle, const uint8_t *data, int32_t size, int32_t needContinue)
{
    (void)needContinue;
    Handle *h = handle;
    if (h == NULL)
    {
        return CNMPU3_ERR_INVALID_HANDLE;
    }
    if (data == NULL || size < 0)
    {
        return CNMPU3_ERR_INVALID_PARAMETER;
    }
    world w;
    world_load(&w);
    int present = printer_of(&w, h) != NULL;
    world_free(&w);
    if (!present)
    {
        return CNMPU3_ERR_FAILED_TO_CONNECT;
    }
    char *line = NULL;
    if (asprintf(&line, "%s %s %.*s", h->port, h->url ? h->url : "", (int)size, (const char *)data) >= 0)
    {
        for (char *c = line; *c; c++)
        {
            if (*c == '\n' || *c == '\r')
            {
                *c = ' ';
            }
        }
        char *log = world_path("usb_commands.log");
        append_line(log, line);
        free(log);
    }
    free(line);
    return CNMPU3_SUCCESS;
}

EXPORT int32_t pu3Read(void *handle, uint8_t *buf, int32_t *ioSize, int32_t *needContinue)
{
    (void)buf;
    Handle *h = handle;
    if (h == NULL)
    {
        return CNMPU3_ERR_INVALID_HANDLE;
    }
    if (ioSize == NULL || needContinue == NULL)
    {
        return CNMPU3_ERR_INVALID_PARAMETER;
    }
    *ioSize = 0;
    *needContinue = 0;
    return CNMPU3_SUCCESS;
}
