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
        /* A printer given an address and no connection is on the wire. */
        const char *ip = world_get(printer, "ip"), *ipv6 = world_get(printer, "ipv6");
        return (ip != NULL && *ip) || (ipv6 != NULL && *ipv6) ? 3 : 0;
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

/* ---------------------------------------------------------------- Wi-Fi */

const char *dev_auth(const char *auth, const char *password)
{
    static const char *names[] = {"open", "wep", "wpa-psk", "wpa2-psk", "wpa-wpa2-psk", "wpa3-sae",
                                  "wpa2-wpa3-psk", "wpa-eap", "wpa2-eap", "wpa3-eap"};
    if (auth != NULL && strcasecmp(auth, "none") == 0)
    {
        return "open";
    }
    if (auth != NULL && strcasecmp(auth, "wpa3") == 0)
    {
        return "wpa3-sae";
    }
    for (size_t i = 0; auth != NULL && i < sizeof names / sizeof *names; i++)
    {
        if (strcasecmp(auth, names[i]) == 0)
        {
            return names[i];
        }
    }
    return password != NULL && *password ? "wpa2-psk" : "open";
}

const char *dev_enc(const char *enc, const char *auth)
{
    static const char *names[] = {"none", "wep", "tkip", "aes", "tkip-aes"};
    for (size_t i = 0; enc != NULL && i < sizeof names / sizeof *names; i++)
    {
        if (strcasecmp(enc, names[i]) == 0)
        {
            return names[i];
        }
    }
    return strcmp(auth, "open") == 0 ? "none" : strcmp(auth, "wep") == 0 ? "wep" : "aes";
}

int dev_band(int channel)
{
    return channel > 14 ? 4 : 2;
}

int dev_printer_bands(const world_rec *printer)
{
    const char *b = world_get(printer, "band");
    if (b == NULL || *b == '\0')
    {
        return 2;
    }
    int both = strcasecmp(b, "both") == 0;
    int two = both || strstr(b, "2.4") != NULL || strstr(b, "2,4") != NULL;
    int five = both || strchr(b, '5') != NULL;
    return (two ? 2 : 0) | (five ? 4 : 0);
}

static void ap_of(dev_ap *a, const world_rec *r)
{
    memset(a, 0, sizeof *a);
    dev_copy(a->ssid, sizeof a->ssid, world_get(r, "ssid"));
    dev_mac12(world_get(r, "bssid"), a->bssid);
    const char *band = world_get(r, "band");
    a->channel = (int)world_get_long(r, "channel", band != NULL && band[0] == '5' ? 36 : 6);
    a->signal = (int)world_get_long(r, "signal", 80);
    a->phy = (int)world_get_long(r, "phy", 7);
    a->password = world_get(r, "password");
    a->auth = dev_auth(world_get(r, "auth"), a->password);
    a->enc = dev_enc(world_get(r, "encryption"), a->auth);
    a->dhcp_prefix = world_get(r, "dhcp_prefix");
    a->printer = NULL;
}

int dev_pc_aps(world *w, dev_ap *out, int max)
{
    int n = 0;
    for (world_rec *r = world_next(w, "ap", NULL); r && n < max; r = world_next(w, "ap", r))
    {
        if (world_is_true(world_get(r, "pc_sees"), 1))
        {
            ap_of(&out[n++], r);
        }
    }
    for (world_rec *p = world_next(w, "printer", NULL); p && n < max; p = world_next(w, "printer", p))
    {
        const char *ssid = world_get(p, "cls_ssid");
        if (!world_is_true(world_get(p, "cls"), 0) || ssid == NULL || *ssid == '\0')
        {
            continue;
        }
        dev_ap *a = &out[n++];
        memset(a, 0, sizeof *a);
        dev_copy(a->ssid, sizeof a->ssid, ssid);
        dev_mac12(world_get(p, "cls_bssid") ? world_get(p, "cls_bssid") : world_get(p, "mac"), a->bssid);
        a->channel = (int)world_get_long(p, "cls_channel", 1);
        a->signal = (int)world_get_long(p, "signal", 90);
        a->phy = 7;
        a->auth = "open";
        a->enc = "none";
        a->printer = p;
    }
    return n;
}

int dev_printer_aps(world *w, const world_rec *printer, dev_ap *out, int max)
{
    int n = 0;
    int bands = dev_printer_bands(printer);
    int listed = world_get(printer, "sees_ap") != NULL;
    for (world_rec *r = world_next(w, "ap", NULL); r && n < max; r = world_next(w, "ap", r))
    {
        const char *ssid = world_get(r, "ssid");
        int seen = !listed;
        for (int i = 0; listed && !seen && world_get_nth(printer, "sees_ap", i); i++)
        {
            seen = ssid != NULL && strcmp(world_get_nth(printer, "sees_ap", i), ssid) == 0;
        }
        if (!seen)
        {
            continue;
        }
        ap_of(&out[n], r);
        if (bands & dev_band(out[n].channel))
        {
            n++;
        }
    }
    return n;
}

int dev_auth_printer(const char *auth)
{
    static const struct { const char *n; int c; } m[] = {
        {"open", 3}, {"wep", 12}, {"wpa-psk", 7}, {"wpa2-psk", 9}, {"wpa-wpa2-psk", 11}, {"wpa3-sae", 15},
        {"wpa2-wpa3-psk", 17}, {"wpa-eap", 6}, {"wpa2-eap", 8}, {"wpa3-eap", 13}};
    for (size_t i = 0; auth != NULL && i < sizeof m / sizeof *m; i++)
    {
        if (strcmp(auth, m[i].n) == 0)
        {
            return m[i].c;
        }
    }
    return 2;
}

const char *dev_auth_name(int printer_code)
{
    static const char *names[] = {"open", "wep", "wpa-psk", "wpa2-psk", "wpa-wpa2-psk", "wpa3-sae",
                                  "wpa2-wpa3-psk", "wpa-eap", "wpa2-eap", "wpa3-eap"};
    for (size_t i = 0; i < sizeof names / sizeof *names; i++)
    {
        if (dev_auth_printer(names[i]) == printer_code)
        {
            return names[i];
        }
    }
    return NULL;
}

int dev_enc_printer(const char *enc)
{
    return enc == NULL || strcmp(enc, "none") == 0 ? 1 : strcmp(enc, "tkip") == 0 ? 3 : strcmp(enc, "aes") == 0 ? 4
         : strcmp(enc, "wep") == 0 ? 5 : 6;
}

int dev_auth_windows(const char *auth)
{
    static const struct { const char *n; int c; } m[] = {
        {"open", 0}, {"wep", 2}, {"wpa-psk", 4}, {"wpa2-psk", 7}, {"wpa-wpa2-psk", 7}, {"wpa3-sae", 9},
        {"wpa2-wpa3-psk", 7}, {"wpa-eap", 3}, {"wpa2-eap", 6}, {"wpa3-eap", 8}};
    for (size_t i = 0; auth != NULL && i < sizeof m / sizeof *m; i++)
    {
        if (strcmp(auth, m[i].n) == 0)
        {
            return m[i].c;
        }
    }
    return 0;
}

int dev_enc_windows(const char *enc)
{
    return enc == NULL || strcmp(enc, "none") == 0 ? 0 : strcmp(enc, "wep") == 0 ? 0x101 : strcmp(enc, "tkip") == 0 ? 2 : 4;
}

world_rec *dev_adapter(world *w, long index)
{
    long n = 0;
    for (world_rec *a = world_next(w, "adapter", NULL); a; a = world_next(w, "adapter", a))
    {
        if (world_get_long(a, "index", n + 1) == index)
        {
            return a;
        }
        n++;
    }
    return NULL;
}

int dev_adapter_on(const world_rec *adapter, const char *ssid)
{
    const char *as = world_get(adapter, "ssid");
    return adapter_up(adapter) && (ssid == NULL || (as != NULL && strcmp(as, ssid) == 0));
}

static int position(world *w, const world_rec *r)
{
    int n = 0;
    for (world_rec *x = world_next(w, r->kind, NULL); x && x != r; x = world_next(w, r->kind, x))
    {
        n++;
    }
    return n;
}

const char *dev_adapter_ipv4(world *w, const world_rec *adapter, char *buf, size_t n)
{
    const char *ssid = world_get(adapter, "ssid");
    world_rec *cls = adapter_up(adapter) ? dev_cls_printer(w, ssid) : NULL;
    if (cls != NULL)
    {
        /* The setup access point hands out the address after the printer's. */
        const char *ip = world_get(cls, "cls_ip") ? world_get(cls, "cls_ip") : "192.168.223.1";
        const char *dot = strrchr(ip, '.');
        snprintf(buf, n, "%.*s.%d", dot ? (int)(dot - ip) : 0, ip, dot ? atoi(dot + 1) + 1 : 2);
        return buf;
    }
    const char *ip = world_get(adapter, "ipv4");
    if (ip != NULL && *ip)
    {
        snprintf(buf, n, "%s", ip);
        return buf;
    }
    world_rec *ap = ssid && *ssid && adapter_up(adapter) ? world_find(w, "ap", "ssid", ssid) : NULL;
    const char *gateway = world_get(adapter, "gateway");
    const char *dot = gateway ? strrchr(gateway, '.') : NULL;
    if (ap != NULL)
    {
        const char *prefix = world_get(ap, "dhcp_prefix");
        snprintf(buf, n, "%s.%d", prefix ? prefix : "192.168.1", 50 + position(w, adapter));
        return buf;
    }
    /* On a wired network the router's network hands out the address. */
    if (dot != NULL && adapter_up(adapter))
    {
        snprintf(buf, n, "%.*s.%d", (int)(dot - gateway), gateway, 50 + position(w, adapter));
        return buf;
    }
    return NULL;
}

int dev_join(world *w, world_rec *adapter, const char *ssid, const char *bssid, const char *password)
{
    dev_ap aps[64];
    int n = dev_pc_aps(w, aps, 64);
    char want[13];
    dev_mac12(bssid, want);
    for (int i = 0; i < n; i++)
    {
        if (ssid == NULL || strcmp(aps[i].ssid, ssid) != 0 || (want[0] && strcmp(want, aps[i].bssid) != 0))
        {
            continue;
        }
        if (strcmp(aps[i].auth, "open") != 0 && (password == NULL || aps[i].password == NULL || strcmp(password, aps[i].password) != 0))
        {
            return DEV_BAD_PASSWORD;
        }
        const char *was = world_get(adapter, "ssid");
        if (aps[i].printer == NULL)
        {
            world_set(adapter, "previous_ssid", "");
        }
        else if (was != NULL && *was && adapter_up(adapter) && dev_cls_printer(w, was) == NULL)
        {
            world_set(adapter, "previous_ssid", was);
        }
        world_set(adapter, "ssid", ssid);
        world_set(adapter, "connected", "1");
        return 0;
    }
    return DEV_NO_AP;
}

void dev_leave(world *w, world_rec *adapter)
{
    const char *was = world_get(adapter, "ssid");
    if (was != NULL && *was && dev_cls_printer(w, was) == NULL && world_find(w, "ap", "ssid", was) != NULL)
    {
        world_set(adapter, "previous_ssid", was);
    }
    world_set(adapter, "connected", "0");
    world_set(adapter, "ssid", "");
}

int dev_printer_join(world *w, world_rec *printer, const char *ssid, const char *password)
{
    dev_ap aps[64];
    int n = dev_printer_aps(w, printer, aps, 64);
    int rc = DEV_NO_AP;
    for (int i = 0; i < n && rc != 0; i++)
    {
        if (ssid == NULL || strcmp(aps[i].ssid, ssid) != 0)
        {
            continue;
        }
        rc = strcmp(aps[i].auth, "open") == 0 || (password != NULL && aps[i].password != NULL && strcmp(password, aps[i].password) == 0)
           ? 0 : DEV_BAD_PASSWORD;
        if (rc == 0)
        {
            char ch[16];
            snprintf(ch, sizeof ch, "%d", aps[i].channel);
            world_set(printer, "channel", ch);
            const char *ip = world_get(printer, "ip");
            if (ip == NULL || *ip == '\0')
            {
                char addr[64];
                snprintf(addr, sizeof addr, "%s.%d", aps[i].dhcp_prefix ? aps[i].dhcp_prefix : "192.168.1", 100 + position(w, printer));
                world_set(printer, "ip", addr);
            }
        }
    }
    world_set(printer, "cls", "0");
    world_set(printer, "ssid", ssid ? ssid : "");
    world_set(printer, "password", password ? password : "");
    world_set(printer, "connection", rc == 0 ? "infra" : "none");
    return rc;
}
