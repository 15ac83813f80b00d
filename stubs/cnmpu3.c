/*
 * Stand-in for the maker's printer command-channel library x86\cnmpu3.dll / x64\cnmpu3.dll (Selnevel.IJ.Setup.Net.Cnmpu3,
 * Cnmpu3Wrapper's NativeMethods, Cdecl), built from its P/Invoke declarations and callers. A
 * handle talks to one USB printer of the stand-in world (world.h, devices.h), chosen by its port
 * (pu3SetPortName); pu3GetDeviceID reads the printer's IEEE-1284 device ID.
 */
#define _GNU_SOURCE
#include "devices.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Cnmpu3Error (Selnevel.IJ.Setup.Core Cnmpu3Enums.cs) */
#define CNMPU3_SUCCESS 0
#define CNMPU3_ERR_INVALID_HANDLE (-3)
#define CNMPU3_ERR_INVALID_OPERATION (-4)
#define CNMPU3_ERR_FAILED_TO_CONNECT (-7)
#define CNMPU3_ERR_INVALID_PARAMETER (-14)
#define CNMPU3_ERR_INSUFFICIENT_BUFFER (-16)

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

