/*
 * Shared part of the device stand-ins (cnwidsd, cnwiius, cnmpu3, cnwidss, cnwidif, cnwidcs,
 * epcnwiimm): the printers, adapters and access points of the stand-in world (world.h) as the
 * PC sees them.
 *
 * Besides the keys world.h lists, these stand-ins read:
 *   [printer] device_type = 3 (0x03 EP printer) | 4 (0x04 IJ printer) [3],
 *             community = the SNMP community it answers [any], bonjour [model],
 *             cls_ip = its address on its own setup access point [192.168.223.1],
 *             cls_bssid [its mac], channel = of the access point it is on [its AP's, or 1],
 *             name, location, firmware: what its setup protocol reports,
 *             usb_vid, usb_pid = its USB ids [0]
 *   [adapter] mask = IPv4 subnet mask [255.255.255.0], dhcp = 0|1 [1], the ssid of a wired
 *             adapter names the access point its LAN hangs off
 *   [ap]      phy = 802.11 PHY type [7], pc_sees = 0|1: the PC's Wi-Fi sees it [1]
 *   [profile] one per Wi-Fi profile saved on the PC: name [ssid], ssid, auth, encryption,
 *             password, index (of the adapter) [0: any]
 * and the file <world>/community: the SNMP community the search library reads ["public"].
 *
 * A printer is on the PC's network when it has an address of the family asked for, is wired,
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
/* MAC text "001122334455" from any of "00:11:22:33:44:55", "00-11-...", upper case. */
void dev_mac12(const char *mac, char *out13);
/* Copies s (NULL: "") into a fixed char field of n bytes, NUL-terminated. */
void dev_copy(char *field, size_t n, const char *s);

#endif
