/*
 * Shared part of the native stand-ins: the stand-in world.
 *
 * Every stand-in keeps its state in one folder, the "world", named by the environment variable
 * ESETUP_WORLD (read on every call, so a test may switch worlds inside one process). The world
 * holds:
 *   world.txt        the machine and what is around it (OS, PC settings, proxy, adapters, access
 *                    points, printers, signature catalogue), written by tests, read by all
 *                    stand-ins; a stand-in that changes a device rewrites it (world_save).
 *   queues/<name>/   one folder per print queue (queue_dir), holding "port" and the jobs printed.
 *   default_printer  the name of the default queue.
 *   ... and the logs and stores of each stand-in (listed below).
 *
 * world.txt format: UTF-8 lines. Blank lines and lines starting with '#' are skipped. A line
 * "[kind]" starts a new record of that kind (kinds repeat: one [printer] per printer). A line
 * "key = value" adds a pair to the current record: the key is trimmed, the value is the rest of
 * the line after the first '=', trimmed (it may hold spaces, '=' and '#'). A key may repeat
 * within a record (a list). Lines before the first "[kind]" are ignored.
 *
 * Kinds and keys (a missing key takes the default in brackets):
 *   [os]           version = major.minor.build [10.0.19045], product_type = 1 workstation,
 *                  2 domain controller, 3 server [1], service_pack = major[.minor] [0], suite [0]
 *   [pc]           internet = 0|1 [1], location_denied = 0|1 [0],
 *                  windows_manages_default_printer = 0|1 [0],
 *                  browser = path of the default browser [bin/esetup-browser; empty: none]
 *   [proxy]        user, password: the PC reaches the internet through a proxy that answers 407
 *                  unless given these credentials [no proxy]
 *   [proxy_dialog] what the user types into the proxy dialog: user, password, save = 0|1,
 *                  answer = ok|cancel [ok]; without this record the user cancels the dialog
 *   [network]      bytes_per_second = the line's speed [unlimited]
 *   [installer]    exit_code = what the stand-in installers exit with [0]
 *   [signature]    sha256 = hex digest of a file's content, signer = the certificate's name:
 *                  that file is signed by that signer (one record per file)
 *   [adapter]      one per network adapter of the PC: index, name, description,
 *                  type = wired|wireless, connected = 0|1, gateway, mac, ipv4, ipv6, ssid (the
 *                  access point a wireless adapter is connected to), power = 0|1
 *   [ap]           one per access point the PC sees: ssid, bssid, channel, band = 2.4|5,
 *                  signal (0-100), auth, encryption, password
 *   [printer]      one per printer: model (the device ID, a product_name of
 *                  ESetupDeviceInfo.xml), usb_port = USB001 when connected by USB, device_id
 *                  (IEEE-1284 "MFG:...;MDL:...;"), ip, ipv6, mac (12 hex digits), serial,
 *                  connection = wired|infra|direct|none, ssid (its network), cls = 0|1 (in
 *                  cableless setup mode), cls_ssid, sees_ap = ssid (a list), pdl (a list),
 *                  snmp = <oid> <value> (a list)
 *
 * Files of the world besides world.txt: queues/<name>/port and job-NNNN.txt (one per test page),
 * default_printer, firewall.txt, credentials.txt (proxy store), dialogs.log, processes.log,
 * browser.log, installs.log, desktop/<name>.url.
 */
#ifndef ESETUP_WORLD_H
#define ESETUP_WORLD_H

#include <stddef.h>
#include <stdint.h>

typedef struct { char *key; char *value; } world_kv;
typedef struct { char *kind; world_kv *kv; int nkv; } world_rec;
typedef struct { world_rec *rec; int nrec; } world;

/* The world folder: $ESETUP_WORLD, or $TMPDIR/esetup-world when unset. Created on demand. */
const char *world_dir(void);
/* malloc'd "<world dir>/<rel>". */
char *world_path(const char *rel);

/* Loads world.txt (a missing file gives an empty world). 0 on success. */
int world_load(world *w);
void world_free(world *w);
/* Rewrites world.txt atomically. Call between world_lock and world_unlock. */
int world_save(const world *w);
/* An exclusive lock over the world (flock on <world>/.lock) for read-modify-write. */
int world_lock(void);
void world_unlock(int fd);

/* Records of a kind, in file order: world_next(w, "printer", NULL) gives the first. */
world_rec *world_next(world *w, const char *kind, world_rec *after);
/* The first record of kind whose key equals value (case-insensitive); key NULL: first of kind. */
world_rec *world_find(world *w, const char *kind, const char *key, const char *value);
/* The n-th (0-based) value of key in r, or NULL. */
const char *world_get_nth(const world_rec *r, const char *key, int n);
const char *world_get(const world_rec *r, const char *key);
long world_get_long(const world_rec *r, const char *key, long def);
/* "1", "yes", "true", "on" (any case) are true; NULL gives def. */
int world_is_true(const char *v, int def);
/* Sets the first value of key (adds it when absent); world_add_kv appends another value. */
void world_set(world_rec *r, const char *key, const char *value);
void world_add_kv(world_rec *r, const char *key, const char *value);
world_rec *world_add(world *w, const char *kind);
/* Shortcut: the value of key in the first record of kind, copied into buf; NULL when absent. */
const char *world_setting(const char *kind, const char *key, char *buf, size_t n);

/* Print queues: <world>/queues/<name with '/' and '\' replaced by '_'>. malloc'd. */
char *queue_dir(const char *queue_name);

/* UTF-16 (Windows WCHAR, 2 bytes) <-> UTF-8. NULL in, NULL out. Results are malloc'd. */
size_t wlen(const uint16_t *w);
char *w2u(const uint16_t *w);
char *w2u_n(const uint16_t *w, size_t n);
uint16_t *u2w(const char *s, size_t *out_len);
/* Copies s into out (cap WCHARs including the NUL), truncating. Returns WCHARs written w/o NUL. */
size_t u2w_buf(const char *s, uint16_t *out, size_t cap);

/* A path as the code passes it (backslashes, any case, as MONO_IOMAP=all reads it) turned into
   the path of this machine: '\' becomes '/', and each component that exists under another case
   is replaced by the existing one. malloc'd. */
char *win_path(const char *p);

/* Small file helpers. */
int mkdirs(const char *dir);
char *read_file(const char *path, size_t *len);
int write_file_atomic(const char *path, const void *data, size_t len);
int append_line(const char *path, const char *line);
/* Directory of the shared object holding addr (for finding files built beside the stand-ins). */
char *lib_dir(const void *addr);

#endif
