/*
 * Shared part of the device stand-ins (cnwidsd, cnwiius, cnmpu3, cnwidss, cnwidif, cnwidcs,
 * epcnwiimm): the printers, adapters and access points of the stand-in world (world.h) as the
 * PC sees them.
 *
 * Besides the keys world.h lists, these stand-ins read:
 *   [printer] device_type = 3 (0x03 EP printer) | 4 (0x04 IJ printer) [3],
 *             community = the SNMP community it answers [any], bonjour [model],
 *             cls_ip = its address on its own setup access point [192.168.223.1],
 *             cls_bssid [its mac], cls_channel [1], band = 2.4|5|2.4+5: the Wi-Fi bands it
 *             supports [2.4], password = the key it was given for its network, name, location,
 *             firmware, user_info: what its setup protocol reports,
 *             usb_vid, usb_pid = its USB ids [0]
 *   [adapter] mask = IPv4 subnet mask [255.255.255.0], dhcp = 0|1 [1], previous_ssid (where a
 *             Wi-Fi adapter was before it joined a printer's setup access point); the ssid of a
 *             wired adapter names the access point its LAN hangs off
 *   [ap]      phy = 802.11 PHY type [7], pc_sees = 0|1: the PC's Wi-Fi sees it [1],
 *             dhcp_prefix = the first three numbers of the addresses it hands out [192.168.1]
 *   [profile] one per Wi-Fi profile saved on the PC: name [ssid], ssid, auth, encryption,
 *             password, index (of the adapter) [0: any]
 * and the file <world>/community: the SNMP community the search library reads ["public"].
 *
 * auth is one of open, wep, wpa-psk, wpa2-psk, wpa-wpa2-psk, wpa3-sae, wpa2-wpa3-psk, wpa-eap,
 * wpa2-eap, wpa3-eap [wpa2-psk with a password, open without]; encryption one of none, wep, tkip,
 * aes, tkip-aes [none for open, wep for wep, aes otherwise]. A printer's setup access point is
 * open. A printer sees the access points its sees_ap lists (all [ap] without the key) on the
 * bands it supports.
 *
 * A printer with an address and no connection key is wired. A printer is on the PC's network when it has an address of the family asked for, is wired,
 * on an access point (infra) or in Wi-Fi Direct mode (not in cableless setup mode unless wired),
 * and a connected adapter of the PC (power not 0) is on its network: any connected adapter for a
 * printer without an ssid, one whose ssid is the printer's ssid otherwise. A world without
 * adapters reaches every such printer.
 */
#ifndef ESETUP_DEVICES_H
#define ESETUP_DEVICES_H

#include "world.h"

#define EXPORT __attribute__((visibility("default")))

/* CurrentConnectMode of the search records: 3 wired, 5 Wi-Fi infrastructure, 6 Wi-Fi Direct, 0. */
int dev_connect_mode(const world_rec *printer);
/* The index of the adapter through which the PC reaches the printer on its network (1 in a world
   without adapters), or -1 when it doesn't. */
int dev_route(world *w, const world_rec *printer);
/* 1 when the printer answers at ip (IPv4 when v6 is 0, else IPv6) and the PC reaches it there,
   or it is in cableless setup mode, cls_ip is ip and the PC is on its setup access point. */
int dev_answers_at(world *w, const world_rec *printer, const char *ip, int v6);
/* The printer answering at ip, or NULL. */
world_rec *dev_printer_at(world *w, const char *ip, int v6);
/* The printer connected to the USB port (case-insensitive), or NULL. */
world_rec *dev_usb_printer(world *w, const char *port);
/* The printer's IEEE-1284 device ID: device_id, or one made from its model. malloc'd. */
char *dev_device_id(const world_rec *printer);
/* 1 when the printer answers the community (it has none of its own, or the same). */
int dev_community_ok(const world_rec *printer, const char *community);
/* The community in <world>/community (first line), "public" without the file. */
void dev_community_file(char *buf, size_t n);
/* The printer's setup access point (cls = 1 with a cls_ssid) of that ssid, or NULL. */
world_rec *dev_cls_printer(world *w, const char *ssid);
/* An access point as the PC's or a printer's Wi-Fi sees it. */
typedef struct
{
    char ssid[33];
    char bssid[13];
    int channel;
    int signal;                 /* 0-100 */
    int phy;
    const char *auth;           /* normalised name, see above */
    const char *enc;
    const char *password;
    const char *dhcp_prefix;
    world_rec *printer;         /* the printer whose setup access point this is, or NULL */
} dev_ap;

/* The access points the PC's Wi-Fi sees, and those the printer sees. At most max. */
int dev_pc_aps(world *w, dev_ap *out, int max);
int dev_printer_aps(world *w, const world_rec *printer, dev_ap *out, int max);
/* Band of a channel: 2 (2.4 GHz) or 4 (5 GHz), as SupportFrequencyBand counts them. */
int dev_band(int channel);
/* The bands a printer supports, SupportFrequencyBand: 2, 4 or 6. */
int dev_printer_bands(const world_rec *printer);
/* The normalised auth name (default from the password), and encryption name (default from auth). */
const char *dev_auth(const char *auth, const char *password);
const char *dev_enc(const char *enc, const char *auth);
/* Codes for an auth / encryption name: the printer's setup protocol (ApPassAuthentication,
   encryption 1 none, 3 tkip, 4 aes, 5 wep, 6 tkip-aes) and Windows (DOT11_AUTH_ALGORITHM with
   0 for open, DOT11_CIPHER_ALGORITHM). */
int dev_auth_printer(const char *auth);
int dev_enc_printer(const char *enc);
int dev_auth_windows(const char *auth);
int dev_enc_windows(const char *enc);
/* The auth name for a printer protocol code (NULL when unknown). */
const char *dev_auth_name(int printer_code);
/* The adapter with that index (its index key, or its place counted from 1), or NULL. */
world_rec *dev_adapter(world *w, long index);
/* 1 when the adapter is connected, powered and joined to ssid (any when ssid is NULL). */
int dev_adapter_on(const world_rec *adapter, const char *ssid);
/* The adapter's IPv4 address: on a printer's setup access point the one it hands out, else its
   ipv4, else one the access point it is on (or its router's network) hands out. Into buf; NULL
   when it has none. */
const char *dev_adapter_ipv4(world *w, const world_rec *adapter, char *buf, size_t n);
/* Joins the Wi-Fi adapter to the access point ssid (bssid, when given, must match) with the
   password: 0, DEV_NO_AP when the adapter doesn't see it, DEV_BAD_PASSWORD when the password
   isn't the access point's. The network an adapter leaves, or leaves for a printer's setup access
   point, is kept as its previous_ssid (Windows goes back to it after cableless setup); joining
   another network forgets it. The caller saves the world. */
#define DEV_NO_AP (-1)
#define DEV_BAD_PASSWORD (-2)
int dev_join(world *w, world_rec *adapter, const char *ssid, const char *bssid, const char *password);
void dev_leave(world *w, world_rec *adapter);
/* A printer joining the access point ssid with the password (its infrastructure settings):
   on success it is on that network (connection infra, ssid, channel, an address), out of
   cableless setup mode; otherwise it is on no network. Returns 0 or DEV_NO_AP/DEV_BAD_PASSWORD. */
int dev_printer_join(world *w, world_rec *printer, const char *ssid, const char *password);
/* MAC text "001122334455" from any of "00:11:22:33:44:55", "00-11-...", upper case. */
void dev_mac12(const char *mac, char *out13);
/* Copies s (NULL: "") into a fixed char field of n bytes, NUL-terminated. */
void dev_copy(char *field, size_t n, const char *s);

#endif
