/*
 * Shared part of the device stand-ins: which printers the PC reaches, at which address, through
 * which adapter, on which port (see devices.h).
 */
#define _GNU_SOURCE
#include "devices.h"

#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

int dev_connect_mode(const world_rec *printer)
{
    const char *c = world_get(printer, "connection");
    if (c == NULL)
    {
        return 0;
    }
    if (strcasecmp(c, "wired") == 0)
    {
        return 3;
    }
    if (strcasecmp(c, "infra") == 0)
    {
        return 5;
    }
    if (strcasecmp(c, "direct") == 0)
    {
        return 6;
    }
    return 0;
}

static int adapter_up(const world_rec *a)
{
    return world_is_true(world_get(a, "connected"), 0) && world_is_true(world_get(a, "power"), 1);
}

int dev_route(world *w, const world_rec *printer)
{
    int mode = dev_connect_mode(printer);
    /* Wi-Fi in cableless setup mode serves the setup access point, not the printer's network. */
    if (mode == 0 || (mode != 3 && world_is_true(world_get(printer, "cls"), 0)))
    {
        return -1;
    }
    const char *ssid = world_get(printer, "ssid");
    if (world_next(w, "adapter", NULL) == NULL)
    {
        return 1;
    }
    int n = 0;
    for (world_rec *a = world_next(w, "adapter", NULL); a; a = world_next(w, "adapter", a), n++)
    {
        if (!adapter_up(a))
        {
            continue;
        }
        const char *as = world_get(a, "ssid");
        if (ssid == NULL || *ssid == '\0' || (as != NULL && strcasecmp(as, ssid) == 0))
        {
            return (int)world_get_long(a, "index", n + 1);
        }
    }
    return -1;
}

static int same_ip(const char *a, const char *b)
{
    return a != NULL && b != NULL && *a && strcasecmp(a, b) == 0;
}

int dev_answers_at(world *w, const world_rec *printer, const char *ip, int v6)
{
    if (same_ip(world_get(printer, v6 ? "ipv6" : "ip"), ip) && dev_route(w, printer) >= 0)
    {
        return 1;
    }
    /* On its setup access point the printer answers at cls_ip to the PC joined to it. */
    const char *cls_ssid = world_get(printer, "cls_ssid");
    const char *cls_ip = world_get(printer, "cls_ip");
    if (v6 || !world_is_true(world_get(printer, "cls"), 0) || cls_ssid == NULL ||
        !same_ip(cls_ip ? cls_ip : "192.168.223.1", ip))
    {
        return 0;
    }
    for (world_rec *a = world_next(w, "adapter", NULL); a; a = world_next(w, "adapter", a))
    {
        const char *as = world_get(a, "ssid");
        if (adapter_up(a) && as != NULL && strcasecmp(as, cls_ssid) == 0)
        {
            return 1;
        }
    }
    return 0;
}

world_rec *dev_printer_at(world *w, const char *ip, int v6)
{
    if (ip == NULL || *ip == '\0')
    {
        return NULL;
    }
    for (world_rec *p = world_next(w, "printer", NULL); p; p = world_next(w, "printer", p))
    {
        if (dev_answers_at(w, p, ip, v6))
        {
            return p;
        }
    }
    return NULL;
}

world_rec *dev_usb_printer(world *w, const char *port)
{
    if (port == NULL || *port == '\0')
    {
        return NULL;
    }
    for (world_rec *p = world_next(w, "printer", NULL); p; p = world_next(w, "printer", p))
    {
        const char *up = world_get(p, "usb_port");
        if (up != NULL && strcasecmp(up, port) == 0)
        {
            return p;
        }
    }
    return NULL;
}

char *dev_device_id(const world_rec *printer)
{
    const char *id = world_get(printer, "device_id");
    char *out = NULL;
    if (id != NULL && *id)
    {
        return strdup(id);
    }
    const char *model = world_get(printer, "model");
    if (asprintf(&out, "MFG:Selnevel;CMD:;MDL:%s;CLS:PRINTER;DES:Selnevel %s;", model ? model : "", model ? model : "") < 0)
    {
        return NULL;
    }
    return out;
}

int dev_community_ok(const world_rec *printer, const char *community)
{
    const char *own = world_get(printer, "community");
    return own == NULL || *own == '\0' || (community != NULL && strcmp(own, community) == 0);
}

void dev_community_file(char *buf, size_t n)
{
    char *path = world_path("community");
    char *text = path ? read_file(path, NULL) : NULL;
    free(path);
    if (text != NULL)
    {
        text[strcspn(text, "\r\n")] = '\0';
    }
    snprintf(buf, n, "%s", text && *text ? text : "public");
    free(text);
}

world_rec *dev_cls_printer(world *w, const char *ssid)
{
    if (ssid == NULL || *ssid == '\0')
    {
        return NULL;
    }
    for (world_rec *p = world_next(w, "printer", NULL); p; p = world_next(w, "printer", p))
    {
        const char *cs = world_get(p, "cls_ssid");
        if (world_is_true(world_get(p, "cls"), 0) && cs != NULL && strcmp(cs, ssid) == 0)
        {
            return p;
        }
    }
    return NULL;
}

void dev_mac12(const char *mac, char *out13)
{
    size_t o = 0;
    for (const char *c = mac ? mac : ""; *c && o < 12; c++)
    {
        if (isxdigit((unsigned char)*c))
        {
            out13[o++] = (char)toupper((unsigned char)*c);
        }
    }
    out13[o] = '\0';
}

void dev_copy(char *field, size_t n, const char *s)
{
    if (n == 0)
    {
        return;
    }
    snprintf(field, n, "%s", s ? s : "");
}
