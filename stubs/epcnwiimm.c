/*
 * Stand-in for the maker's driver installer library <app>\x64\epcnwiimm.dll (Selnevel.EP.Setup.Net.Cnwiimm,
 * EPCnwiimmWrapper, loaded through LoadLibraryEx/GetProcAddress of the kernel32 stand-in), built
 * from the wrapper's delegates and callers. An instance is made for a model, a language and the
 * folder of the downloaded driver package, which must exist and hold package.txt (stubs/packages:
 * model, queue, reboot, pdl, default_pdl, driver_version). Installing by network (to the printer
 * answering at the address) or by USB (to the world's USB printer of the model) creates the
 * print queue in the stand-in world (world.h: queues/<name>/port, as cnwwapi reads it); the queue
 * list after install, the reboot flag of the package, and the print languages both the package
 * and the printer ([printer] pdl) support are given back.
 */
#define _GNU_SOURCE
#include "devices.h"

#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

/* EPCnwiimmErrorCode (Selnevel.EP.Setup.Core) */
#define CNWIIMM_SUCCESS 0
#define CNWIIMM_ERR_PARAM 1
#define CNWIIMM_ERR_INSTALL_FAILED 2
#define CNWIIMM_ERR_OTHER 3

/* NativeMethods.PrinterQueueInfoList (Selnevel.EP.Setup.Net.Cnwiimm): one node of the queue list. */
typedef struct PrinterQueueInfoList
{
    uint16_t *QueueName;
    uint16_t *PortName;
    uint64_t DriverVersion;
    int32_t IsPrinterDriver;
    int32_t IsDefault;
    struct PrinterQueueInfoList *Next;
} PrinterQueueInfoList;

typedef struct
{
    char *model;
    char *language;
    char *driver_dir;
    world package;
    /* The queues this instance created, in order, and the list handed out. */
    char *queues[16];
    int nqueues;
    PrinterQueueInfoList *list;
    int32_t *pdls;
} Instance;

static world_rec *package_of(Instance *in)
{
    return in->package.nrec > 0 ? &in->package.rec[0] : NULL;
}

/* package.txt: "key = value" lines, '#' comments. */
static int load_package(Instance *in)
{
    char *path = NULL;
    if (asprintf(&path, "%s/package.txt", in->driver_dir) < 0)
    {
        return -1;
    }
    char *text = read_file(path, NULL);
    free(path);
    if (text == NULL)
    {
        return -1;
    }
    world_rec *r = world_add(&in->package, "package");
    char *save = NULL;
    for (char *line = strtok_r(text, "\n", &save); line && r; line = strtok_r(NULL, "\n", &save))
    {
        char *eq = strchr(line, '=');
        while (isspace((unsigned char)*line))
        {
            line++;
        }
        if (*line == '#' || eq == NULL)
        {
            continue;
        }
        char *k = line, *v = eq + 1, *e = eq;
        while (e > k && isspace((unsigned char)e[-1]))
        {
            e--;
        }
        *e = '\0';
        while (isspace((unsigned char)*v))
        {
            v++;
        }
        v[strcspn(v, "\r")] = '\0';
        for (char *t = v + strlen(v); t > v && isspace((unsigned char)t[-1]);)
        {
            *--t = '\0';
        }
        world_add_kv(r, k, v);
    }
    free(text);
    return r ? 0 : -1;
}

static void free_list(Instance *in)
{
    for (PrinterQueueInfoList *n = in->list, *next; n; n = next)
    {
        next = n->Next;
        free(n->QueueName);
        free(n->PortName);
        free(n);
    }
    in->list = NULL;
}

EXPORT void *CNWIIMM_CreateInstance(const uint16_t *model, const uint16_t *language, const uint16_t *driverPath)
{
    if (model == NULL || driverPath == NULL)
    {
        return NULL;
    }
    Instance *in = calloc(1, sizeof *in);
    if (in == NULL)
    {
        return NULL;
    }
    char *dir = w2u(driverPath);
    in->driver_dir = win_path(dir);
    free(dir);
    in->model = w2u(model);
    in->language = w2u(language);
    struct stat st;
    int ok = in->driver_dir != NULL && stat(in->driver_dir, &st) == 0 && S_ISDIR(st.st_mode) && load_package(in) == 0;
    /* A package for other models can't install this one. */
    world_rec *pk = ok ? package_of(in) : NULL;
    int listed = world_get(pk, "model") != NULL, found = !listed;
    for (int i = 0; ok && listed && world_get_nth(pk, "model", i); i++)
    {
        found = found || strcasecmp(world_get_nth(pk, "model", i), in->model) == 0;
    }
    if (!ok || !found)
    {
        world_free(&in->package);
        free(in->driver_dir);
        free(in->model);
        free(in->language);
        free(in);
        return NULL;
    }
    return in;
}

EXPORT void CNWIIMM_DestroyInstance(void *instance)
{
    Instance *in = instance;
    if (in == NULL)
    {
        return;
    }
    free_list(in);
    for (int i = 0; i < in->nqueues; i++)
    {
        free(in->queues[i]);
    }
    world_free(&in->package);
    free(in->pdls);
    free(in->driver_dir);
    free(in->model);
    free(in->language);
    free(in);
}

static char *read_port(const char *queue)
{
    char *dir = queue_dir(queue);
    char *file = NULL;
    char *port = NULL;
    if (dir != NULL && asprintf(&file, "%s/port", dir) >= 0)
    {
        port = read_file(file, NULL);
    }
    free(file);
    free(dir);
    if (port != NULL)
    {
        port[strcspn(port, "\r\n")] = '\0';
    }
    return port;
}

static int write_into(const char *dir, const char *name, const char *text)
{
    char *file = NULL;
    if (asprintf(&file, "%s/%s", dir, name) < 0)
    {
        return -1;
    }
    int rc = write_file_atomic(file, text, strlen(text));
    free(file);
    return rc;
}

/* Creates the package's queue on the port (as Windows does, "name (Copy n)" when a queue of that
   name prints elsewhere) and remembers it. */
static int32_t create_queue(Instance *in, const char *port, const int32_t *pdls, int32_t count)
{
    world_rec *pk = package_of(in);
    char base[256], name[300];
    if (world_get(pk, "queue") != NULL)
    {
        snprintf(base, sizeof base, "%s", world_get(pk, "queue"));
    }
    else
    {
        snprintf(base, sizeof base, "Selnevel %s", in->model);
    }
    snprintf(name, sizeof name, "%s", base);
    for (int copy = 1; copy < 100; copy++)
    {
        char *existing = read_port(name);
        int taken = existing != NULL && strcasecmp(existing, port) != 0;
        free(existing);
        if (!taken)
        {
            break;
        }
        snprintf(name, sizeof name, "%s (Copy %d)", base, copy);
    }
    char *dir = queue_dir(name);
    int rc = dir != NULL && mkdirs(dir) == 0 ? write_into(dir, "port", port) : -1;
    if (rc == 0)
    {
        char text[1024];
        size_t o = 0;
        for (int32_t i = 0; pdls != NULL && i < count && o < sizeof text - 16; i++)
        {
            o += (size_t)snprintf(text + o, sizeof text - o, "%d\n", pdls[i]);
        }
        text[o] = '\0';
        rc = write_into(dir, "driver", in->model) || write_into(dir, "pdl", text);
    }
    free(dir);
    if (rc != 0)
    {
        return CNWIIMM_ERR_INSTALL_FAILED;
    }
    char *line = NULL;
    if (asprintf(&line, "driver %s (%s) from %s: queue \"%s\" on %s", in->model, in->language ? in->language : "",
                 in->driver_dir, name, port) >= 0)
    {
        char *log = world_path("drivers.log");
        append_line(log, line);
        free(log);
        free(line);
    }
    for (int i = 0; i < in->nqueues; i++)
    {
        if (strcmp(in->queues[i], name) == 0)
        {
            return CNWIIMM_SUCCESS;
        }
    }
    if (in->nqueues < 16)
    {
        in->queues[in->nqueues++] = strdup(name);
    }
    return CNWIIMM_SUCCESS;
}

EXPORT int32_t CNWIIMM_InstallDriverByNetwork(void *instance, const uint16_t *ip, const uint16_t *mac, const int32_t *pdls, int32_t count)
{
    Instance *in = instance;
    if (in == NULL || ip == NULL || count < 0)
    {
        return CNWIIMM_ERR_PARAM;
    }
    char *addr = w2u(ip);
    char *m = w2u(mac);
    world w;
    world_load(&w);
    world_rec *p = dev_printer_at(&w, addr, strchr(addr, ':') != NULL);
    char want[13], have[13];
    dev_mac12(m, want);
    dev_mac12(p ? world_get(p, "mac") : NULL, have);
    world_free(&w);
    int32_t rc = CNWIIMM_ERR_INSTALL_FAILED;
    /* The installer talks to the printer to set up its port. */
    if (p != NULL && (want[0] == '\0' || strcmp(want, have) == 0))
    {
        char port[128];
        snprintf(port, sizeof port, "IP_%s", addr);
        rc = create_queue(in, port, pdls, count);
    }
    free(addr);
    free(m);
    return rc;
}

/* The USB printer of the instance's model (its model, or the MDL of its device ID). */
static world_rec *usb_printer_of(world *w, const char *model)
{
    for (world_rec *p = world_next(w, "printer", NULL); p; p = world_next(w, "printer", p))
    {
        const char *port = world_get(p, "usb_port");
        if (port == NULL || *port == '\0')
        {
            continue;
        }
        const char *pm = world_get(p, "model");
        char *id = dev_device_id(p);
        char *mdl = id ? strstr(id, "MDL:") : NULL;
        int match = pm != NULL && strcasecmp(pm, model) == 0;
        if (!match && mdl != NULL)
        {
            mdl += 4;
            mdl[strcspn(mdl, ";")] = '\0';
            match = strcasecmp(mdl, model) == 0;
        }
        free(id);
        if (match)
        {
            return p;
        }
    }
    return NULL;
}

EXPORT int32_t CNWIIMM_InstallDriverByUSB(void *instance)
{
    Instance *in = instance;
    if (in == NULL)
    {
        return CNWIIMM_ERR_PARAM;
    }
    world w;
    world_load(&w);
    world_rec *p = usb_printer_of(&w, in->model);
    char port[64] = "";
    if (p != NULL)
    {
        snprintf(port, sizeof port, "%s", world_get(p, "usb_port"));
    }
    world_free(&w);
    /* Plug and play finds no printer of the model on the USB ports. */
    if (port[0] == '\0')
    {
        return CNWIIMM_ERR_INSTALL_FAILED;
    }
    return create_queue(in, port, NULL, 0);
}

/* "1.2.3.4" -> 0x0001000200030004, as Windows packs a driver version. */
static uint64_t version_of(const char *v)
{
    unsigned a = 0, b = 0, c = 0, d = 0;
    if (v != NULL)
    {
        sscanf(v, "%u.%u.%u.%u", &a, &b, &c, &d);
    }
    return ((uint64_t)(a & 0xFFFF) << 48) | ((uint64_t)(b & 0xFFFF) << 32) | ((uint64_t)(c & 0xFFFF) << 16) | (d & 0xFFFF);
}

/* The queues the instance installed that still exist, the first one the default. The list stays
   the instance's until the next call or DestroyInstance. When the instance installed queues and
   none of them is left, the queues could not be made: the install failed. */
EXPORT int32_t CNWIIMM_ExecuteAfterInstall(void *instance, PrinterQueueInfoList **out)
{
    Instance *in = instance;
    if (in == NULL || out == NULL)
    {
        return CNWIIMM_ERR_PARAM;
    }
    free_list(in);
    PrinterQueueInfoList **tail = &in->list;
    uint64_t version = version_of(world_get(package_of(in), "driver_version"));
    for (int i = 0; i < in->nqueues; i++)
    {
        char *port = read_port(in->queues[i]);
        PrinterQueueInfoList *n = port ? calloc(1, sizeof *n) : NULL;
        if (n != NULL)
        {
            n->QueueName = u2w(in->queues[i], NULL);
            n->PortName = u2w(port, NULL);
            n->DriverVersion = version;
            n->IsPrinterDriver = 1;
            n->IsDefault = tail == &in->list;
            *tail = n;
            tail = &n->Next;
        }
        free(port);
    }
    *out = in->list;
    return in->nqueues > 0 && in->list == NULL ? CNWIIMM_ERR_INSTALL_FAILED : CNWIIMM_SUCCESS;
}

EXPORT int32_t CNWIIMM_GetRebootInfo(void *instance, int32_t *needReboot)
{
    Instance *in = instance;
    if (in == NULL || needReboot == NULL)
    {
        return CNWIIMM_ERR_PARAM;
    }
    *needReboot = world_is_true(world_get(package_of(in), "reboot"), 0);
    return CNWIIMM_SUCCESS;
}

/* The print languages of the package that the printer (at ip, or on USB when ip is NULL) has. */
EXPORT int32_t CNWIIMM_GetSupportPDL(void *instance, const uint16_t *ip, int32_t *defaultPdl, int32_t **pdls, int32_t *count)
{
    Instance *in = instance;
    if (in == NULL || defaultPdl == NULL || pdls == NULL || count == NULL)
    {
        return CNWIIMM_ERR_PARAM;
    }
    world w;
    world_load(&w);
    char *addr = w2u(ip);
    world_rec *p = addr && *addr ? dev_printer_at(&w, addr, strchr(addr, ':') != NULL) : usb_printer_of(&w, in->model);
    free(addr);
    if (p == NULL)
    {
        world_free(&w);
        return CNWIIMM_ERR_OTHER;
    }
    world_rec *pk = package_of(in);
    int n = 0;
    while (world_get_nth(pk, "pdl", n))
    {
        n++;
    }
    free(in->pdls);
    in->pdls = calloc((size_t)n + 1, sizeof *in->pdls);
    int m = 0;
    int listed = world_get(p, "pdl") != NULL;
    for (int i = 0; i < n && in->pdls; i++)
    {
        long pdl = strtol(world_get_nth(pk, "pdl", i), NULL, 0);
        int has = !listed;
        for (int j = 0; listed && !has && world_get_nth(p, "pdl", j); j++)
        {
            has = strtol(world_get_nth(p, "pdl", j), NULL, 0) == pdl;
        }
        if (has)
        {
            in->pdls[m++] = (int32_t)pdl;
        }
    }
    world_free(&w);
    long def = world_get_long(pk, "default_pdl", m > 0 ? in->pdls[0] : 0);
    int def_ok = 0;
    for (int i = 0; i < m; i++)
    {
        def_ok = def_ok || in->pdls[i] == def;
    }
    *defaultPdl = def_ok ? (int32_t)def : m > 0 ? in->pdls[0] : 0;
    *pdls = in->pdls;
    *count = m;
    return CNWIIMM_SUCCESS;
}
