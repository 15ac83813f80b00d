/*
 * Stand-in for the maker's system library x86\cnwwapi.dll / x64\cnwwapi6.dll (Setup.Net.Cnwwapi,
 * NativeMethods), built from its P/Invoke declarations and callers. It does the work on this
 * machine: processes are started for real; the registry is kept where Mono keeps its registry
 * (so Microsoft.Win32.Registry sees the same keys); the proxy store, firewall rules, print queues,
 * default printer, adapters and PC settings live in the stand-in world (world.h).
 * Strings are UTF-16 (LPWStr), bool returns are one byte ([return: MarshalAs(U1)]).
 */
#define _GNU_SOURCE
#include "world.h"

#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <spawn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

extern char **environ;

#define EXPORT __attribute__((visibility("default")))

/* CnwwapiError (Selnevel.IJ.Setup.Core CnwwapiEnums.cs) */
#define CNWWAPI_OK 0
#define CNWWAPI_ERR_OTHER (-1)
#define CNWWAPI_ERR_PARAM (-2)
#define CNWWAPI_ERR_TIMEOUT (-4)

/* Win32 registry status codes the wrapper tells apart (CnwwapiRegError). */
#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234

/* CnwwapiMethod.TagProxyInfo (Unicode, sequential): 1552 bytes. */
typedef struct
{
    uint16_t *TargetName;
    uint16_t UserName[513];
    uint16_t Password[256];
} TagProxyInfo;

/* CnwwapiMethod.TagInputProxyInfo (Unicode, sequential): 1568 bytes. */
typedef struct
{
    void *HandleWnd;
    uint16_t *Caption;
    uint16_t *Message;
    int8_t IsSave;
    uint16_t UserName[513];
    uint16_t Password[256];
} TagInputProxyInfo;

/* CnwwapiMethod.TagAdaptersInfo (Unicode, sequential): 2188 bytes. */
typedef struct
{
    uint32_t IfIndex;
    int8_t IsConnect;
    int32_t ConnectMode;
    uint16_t Description[512];
    uint16_t FriendlyName[512];
    uint16_t Ipv4DefaultGateway[64];
} TagAdaptersInfo;

_Static_assert(sizeof(TagProxyInfo) == 1552, "TagProxyInfo layout");
_Static_assert(sizeof(TagInputProxyInfo) == 1568, "TagInputProxyInfo layout");
_Static_assert(sizeof(TagAdaptersInfo) == 2188, "TagAdaptersInfo layout");

static void log_world(const char *file, const char *line)
{
    char *p = world_path(file);
    if (p != NULL)
    {
        append_line(p, line);
    }
    free(p);
}

/* ---------------------------------------------------------------- processes */

/* Splits a Windows command line the way CommandLineToArgvW does. */
static char **split_cmdline(const char *cmd, int *argc)
{
    size_t cap = 8;
    int n = 0;
    char **argv = calloc(cap, sizeof(char *));
    const char *p = cmd;
    while (argv != NULL)
    {
        while (*p == ' ' || *p == '\t')
        {
            p++;
        }
        if (*p == '\0')
        {
            break;
        }
        char *arg = malloc(strlen(p) + 1);
        size_t o = 0;
        int quoted = 0;
        if (n == 0)
        {
            /* The program name: no backslash escapes, quotes only group. */
            if (*p == '"')
            {
                p++;
                while (*p && *p != '"')
                {
                    arg[o++] = *p++;
                }
                if (*p == '"')
                {
                    p++;
                }
            }
            else
            {
                while (*p && *p != ' ' && *p != '\t')
                {
                    arg[o++] = *p++;
                }
            }
        }
        else
        {
            while (*p && (quoted || (*p != ' ' && *p != '\t')))
            {
                if (*p == '\\')
                {
                    size_t bs = 0;
                    while (*p == '\\')
                    {
                        bs++;
                        p++;
                    }
                    if (*p == '"')
                    {
                        for (size_t i = 0; i < bs / 2; i++)
                        {
                            arg[o++] = '\\';
                        }
                        if (bs % 2)
                        {
                            arg[o++] = *p++;
                        }
                    }
                    else
                    {
                        for (size_t i = 0; i < bs; i++)
                        {
                            arg[o++] = '\\';
                        }
                    }
                }
                else if (*p == '"')
                {
                    if (quoted && p[1] == '"')
                    {
                        arg[o++] = '"';
                        p += 2;
                    }
                    else
                    {
                        quoted = !quoted;
                        p++;
                    }
                }
                else
                {
                    arg[o++] = *p++;
                }
            }
        }
        arg[o] = '\0';
        if ((size_t)n + 2 > cap)
        {
            cap *= 2;
            argv = realloc(argv, cap * sizeof(char *));
            if (argv == NULL)
            {
                break;
            }
        }
        argv[n++] = arg;
        argv[n] = NULL;
    }
    *argc = n;
    return argv;
}

static int is_managed_exe(const char *path)
{
    char mz[2] = {0};
    FILE *f = fopen(path, "rb");
    if (f == NULL)
    {
        return 0;
    }
    size_t r = fread(mz, 1, 2, f);
    fclose(f);
    return r == 2 && mz[0] == 'M' && mz[1] == 'Z';
}

static void *reap(void *arg)
{
    waitpid((pid_t)(intptr_t)arg, NULL, 0);
    return NULL;
}

static int32_t run_process(const uint16_t *cmdLine, const uint16_t *currentDir, uint32_t *exitCode, uint32_t timeoutMs)
{
    if (exitCode != NULL)
    {
        *exitCode = 0;
    }
    char *cmd = w2u(cmdLine);
    if (cmd == NULL || *cmd == '\0')
    {
        free(cmd);
        return CNWWAPI_ERR_PARAM;
    }
    log_world("processes.log", cmd);
    int argc = 0;
    char **argv = split_cmdline(cmd, &argc);
    free(cmd);
    if (argv == NULL || argc == 0)
    {
        free(argv);
        return CNWWAPI_ERR_PARAM;
    }
    char *prog = win_path(argv[0]);
    free(argv[0]);
    argv[0] = prog;
    /* A managed program (PE image) runs under mono, as Windows would run it directly. */
    char **exec_argv = argv;
    char **mono_argv = NULL;
    if (strchr(prog, '/') != NULL && is_managed_exe(prog))
    {
        mono_argv = calloc((size_t)argc + 2, sizeof(char *));
        mono_argv[0] = "mono";
        for (int i = 0; i < argc; i++)
        {
            mono_argv[i + 1] = argv[i];
        }
        exec_argv = mono_argv;
    }
    posix_spawn_file_actions_t fa;
    posix_spawn_file_actions_init(&fa);
    char *dir = currentDir ? w2u(currentDir) : NULL;
    char *udir = dir && *dir ? win_path(dir) : NULL;
    if (udir != NULL)
    {
        posix_spawn_file_actions_addchdir_np(&fa, udir);
    }
    pid_t pid = 0;
    int rc = posix_spawnp(&pid, exec_argv[0], &fa, NULL, exec_argv, environ);
    posix_spawn_file_actions_destroy(&fa);
    free(dir);
    free(udir);
    free(mono_argv);
    for (int i = 0; i < argc; i++)
    {
        free(argv[i]);
    }
    free(argv);
    if (rc != 0)
    {
        return CNWWAPI_ERR_OTHER;
    }
    int status = 0;
    if (timeoutMs == 0xFFFFFFFFu)
    {
        while (waitpid(pid, &status, 0) < 0 && errno == EINTR)
        {
        }
    }
    else
    {
        struct timespec start, now;
        clock_gettime(CLOCK_MONOTONIC, &start);
        for (;;)
        {
            pid_t r = waitpid(pid, &status, WNOHANG);
            if (r == pid)
            {
                break;
            }
            clock_gettime(CLOCK_MONOTONIC, &now);
            long ms = (now.tv_sec - start.tv_sec) * 1000 + (now.tv_nsec - start.tv_nsec) / 1000000;
            if (r < 0 || ms >= (long)timeoutMs)
            {
                /* Not waited for (or still running): it goes on, and is reaped when it ends. */
                pthread_t t;
                if (r == 0 && pthread_create(&t, NULL, reap, (void *)(intptr_t)pid) == 0)
                {
                    pthread_detach(t);
                }
                if (exitCode != NULL)
                {
                    *exitCode = 259; /* STILL_ACTIVE */
                }
                return timeoutMs == 0 ? CNWWAPI_OK : CNWWAPI_ERR_TIMEOUT;
            }
            usleep(5000);
        }
    }
    if (exitCode != NULL)
    {
        *exitCode = WIFEXITED(status) ? (uint32_t)WEXITSTATUS(status) : 128u + (uint32_t)WTERMSIG(status);
    }
    return CNWWAPI_OK;
}

EXPORT int32_t CNWWAPI_CreateProcess(const uint16_t *cmdLine, const uint16_t *currentDir, uint32_t *exitCode, uint32_t waitProcessTimeout)
{
    return run_process(cmdLine, currentDir, exitCode, waitProcessTimeout);
}

/* Runs as the logged-on user: on this machine that is the same user. */
EXPORT int32_t CNWWAPI_CreateProcessUserAuthority(const uint16_t *cmdLine, const uint16_t *currentDir, uint32_t *exitCode, uint32_t waitProcessTimeout)
{
    return run_process(cmdLine, currentDir, exitCode, waitProcessTimeout);
}

/* ---------------------------------------------------------------- registry (Mono's store) */

/* Mono keeps each key as a folder (names lower-cased) with a values.xml:
   HKCU under ~/.mono/registry/CurrentUser, the machine hives under $MONO_REGISTRY_PATH
   (default /etc/mono/registry)/LocalMachine, ClassesRoot, CurrentConfig, Users, PerformanceData. */
static char *key_dir(int32_t hkey, const uint16_t *subKey)
{
    const char *home = getenv("HOME");
    const char *machine = getenv("MONO_REGISTRY_PATH");
    if (machine == NULL || *machine == '\0')
    {
        machine = "/etc/mono/registry";
    }
    char root[4096];
    switch (hkey)
    {
    case 0: snprintf(root, sizeof root, "%s/ClassesRoot", machine); break;
    case 1: snprintf(root, sizeof root, "%s/CurrentConfig", machine); break;
    case 2: snprintf(root, sizeof root, "%s/.mono/registry/CurrentUser", home ? home : "/tmp"); break;
    case 3: snprintf(root, sizeof root, "%s/LocalMachine", machine); break;
    case 4: snprintf(root, sizeof root, "%s/PerformanceData", machine); break;
    case 5: snprintf(root, sizeof root, "%s/Users", machine); break;
    default: return NULL;
    }
    char *sub = w2u(subKey);
    if (sub == NULL)
    {
        sub = strdup("");
    }
    size_t n = strlen(root) + strlen(sub) + 2;
    char *dir = malloc(n);
    size_t o = (size_t)snprintf(dir, n, "%s", root);
    for (const char *c = sub; *c;)
    {
        size_t len = strcspn(c, "\\/");
        if (len > 0)
        {
            dir[o++] = '/';
            for (size_t i = 0; i < len; i++)
            {
                dir[o++] = (char)tolower((unsigned char)c[i]);
            }
        }
        c += len;
        if (*c)
        {
            c++;
        }
    }
    dir[o] = '\0';
    free(sub);
    return dir;
}

enum { V_STRING, V_EXPAND, V_INT, V_QWORD, V_BYTES, V_MULTI };
static const char *vtype_names[] = {"string", "expand", "int", "qword", "bytearray", "string-array"};
static const uint32_t vtype_reg[] = {1, 2, 4, 11, 3, 7};

typedef struct
{
    char *name;
    int type;
    char *data; /* STRING/EXPAND: text; INT/QWORD: decimal; BYTES: raw; MULTI: NUL-separated */
    size_t len; /* bytes in data (BYTES, MULTI: including each NUL) */
} reg_value;

typedef struct
{
    reg_value *v;
    int n;
} reg_values;

static char *xml_unescape(const char *s, size_t n)
{
    char *out = malloc(n + 1);
    size_t o = 0;
    for (size_t i = 0; i < n;)
    {
        if (s[i] == '&')
        {
            const char *semi = memchr(s + i, ';', n - i);
            if (semi != NULL)
            {
                size_t el = (size_t)(semi - (s + i));
                char ent[16] = {0};
                if (el < sizeof ent)
                {
                    memcpy(ent, s + i + 1, el - 1);
                    char rep = 0;
                    if (!strcmp(ent, "lt")) rep = '<';
                    else if (!strcmp(ent, "gt")) rep = '>';
                    else if (!strcmp(ent, "amp")) rep = '&';
                    else if (!strcmp(ent, "quot")) rep = '"';
                    else if (!strcmp(ent, "apos")) rep = '\'';
                    else if (ent[0] == '#')
                    {
                        long c = ent[1] == 'x' ? strtol(ent + 2, NULL, 16) : strtol(ent + 1, NULL, 10);
                        uint16_t w[3] = {0};
                        if (c >= 0x10000)
                        {
                            w[0] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
                            w[1] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF));
                        }
                        else
                        {
                            w[0] = (uint16_t)c;
                        }
                        char *u = w2u(w);
                        memcpy(out + o, u, strlen(u));
                        o += strlen(u);
                        free(u);
                        i += el + 1;
                        continue;
                    }
                    if (rep)
                    {
                        out[o++] = rep;
                        i += el + 1;
                        continue;
                    }
                }
            }
        }
        out[o++] = s[i++];
    }
    out[o] = '\0';
    return out;
}

static void xml_escape_append(char **buf, size_t *len, size_t *cap, const char *s, size_t n)
{
    if (*len + n * 6 + 64 > *cap)
    {
        *cap = (*len + n * 6 + 64) * 2;
        *buf = realloc(*buf, *cap);
    }
    for (size_t i = 0; i < n; i++)
    {
        const char *rep = NULL;
        switch (s[i])
        {
        case '<': rep = "&lt;"; break;
        case '>': rep = "&gt;"; break;
        case '&': rep = "&amp;"; break;
        case '"': rep = "&quot;"; break;
        case '\'': rep = "&apos;"; break;
        }
        if (rep)
        {
            memcpy(*buf + *len, rep, strlen(rep));
            *len += strlen(rep);
        }
        else
        {
            (*buf)[(*len)++] = s[i];
        }
    }
    (*buf)[*len] = '\0';
}

static void raw_append(char **buf, size_t *len, size_t *cap, const char *s)
{
    xml_escape_append(buf, len, cap, "", 0);
    size_t n = strlen(s);
    if (*len + n + 1 > *cap)
    {
        *cap = (*len + n + 1) * 2;
        *buf = realloc(*buf, *cap);
    }
    memcpy(*buf + *len, s, n + 1);
    *len += n;
}

static const char b64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

static char *b64_encode(const unsigned char *d, size_t n)
{
    char *out = malloc(n / 3 * 4 + 5);
    size_t o = 0;
    for (size_t i = 0; i < n; i += 3)
    {
        uint32_t v = (uint32_t)d[i] << 16 | (i + 1 < n ? (uint32_t)d[i + 1] << 8 : 0) | (i + 2 < n ? d[i + 2] : 0);
        out[o++] = b64[v >> 18 & 63];
        out[o++] = b64[v >> 12 & 63];
        out[o++] = i + 1 < n ? b64[v >> 6 & 63] : '=';
        out[o++] = i + 2 < n ? b64[v & 63] : '=';
    }
    out[o] = '\0';
    return out;
}

static char *b64_decode(const char *s, size_t *n)
{
    char *out = malloc(strlen(s) + 1);
    uint32_t v = 0;
    int bits = 0;
    size_t o = 0;
    for (; *s; s++)
    {
        const char *p = strchr(b64, *s);
        if (*s == '=' || p == NULL)
        {
            continue;
        }
        v = v << 6 | (uint32_t)(p - b64);
        bits += 6;
        if (bits >= 8)
        {
            bits -= 8;
            out[o++] = (char)(v >> bits & 0xFF);
        }
    }
    *n = o;
    return out;
}

static void values_free(reg_values *vs)
{
    for (int i = 0; i < vs->n; i++)
    {
        free(vs->v[i].name);
        free(vs->v[i].data);
    }
    free(vs->v);
    vs->v = NULL;
    vs->n = 0;
}

static const char *attr(const char *tag, size_t taglen, const char *name, size_t *vlen)
{
    size_t nl = strlen(name);
    for (const char *p = tag; p + nl + 2 < tag + taglen; p++)
    {
        if (strncmp(p, name, nl) == 0 && (p == tag || isspace((unsigned char)p[-1])) && p[nl] == '=' && (p[nl + 1] == '"' || p[nl + 1] == '\''))
        {
            const char *v = p + nl + 2;
            const char *e = memchr(v, p[nl + 1], (size_t)(tag + taglen - v));
            if (e == NULL)
            {
                return NULL;
            }
            *vlen = (size_t)(e - v);
            return v;
        }
    }
    return NULL;
}

static void values_load(const char *dir, reg_values *vs)
{
    vs->v = NULL;
    vs->n = 0;
    char path[4200];
    snprintf(path, sizeof path, "%s/values.xml", dir);
    char *x = read_file(path, NULL);
    if (x == NULL)
    {
        return;
    }
    const char *p = x;
    while ((p = strstr(p, "<value")) != NULL)
    {
        if (isalnum((unsigned char)p[6]))
        {
            p += 6;
            continue;
        }
        const char *gt = strchr(p, '>');
        if (gt == NULL)
        {
            break;
        }
        size_t taglen = (size_t)(gt - p);
        size_t nlen = 0, tlen = 0;
        const char *nm = attr(p, taglen, "name", &nlen);
        const char *tp = attr(p, taglen, "type", &tlen);
        const char *content = gt + 1;
        const char *end = content;
        if (gt[-1] != '/')
        {
            end = strstr(content, "</value>");
            if (end == NULL)
            {
                break;
            }
        }
        reg_value v = {0};
        v.name = nm ? xml_unescape(nm, nlen) : strdup("");
        v.type = V_STRING;
        for (int t = 0; t < 6; t++)
        {
            if (tp && tlen == strlen(vtype_names[t]) && strncmp(tp, vtype_names[t], tlen) == 0)
            {
                v.type = t;
            }
        }
        if (v.type == V_MULTI)
        {
            size_t cap = (size_t)(end - content) + 1, len = 0;
            v.data = malloc(cap);
            const char *s = content;
            while ((s = strstr(s, "<string")) != NULL && s < end)
            {
                const char *sgt = strchr(s, '>');
                if (sgt == NULL || sgt > end)
                {
                    break;
                }
                const char *se = sgt + 1;
                if (sgt[-1] != '/')
                {
                    se = strstr(sgt + 1, "</string>");
                    if (se == NULL || se > end)
                    {
                        break;
                    }
                }
                char *u = xml_unescape(sgt + 1, sgt[-1] == '/' ? 0 : (size_t)(se - sgt - 1));
                memcpy(v.data + len, u, strlen(u) + 1);
                len += strlen(u) + 1;
                free(u);
                s = se;
            }
            v.len = len;
        }
        else
        {
            char *text = xml_unescape(content, (size_t)(end - content));
            if (v.type == V_BYTES)
            {
                v.data = b64_decode(text, &v.len);
                free(text);
            }
            else
            {
                v.data = text;
                v.len = strlen(text);
            }
        }
        vs->v = realloc(vs->v, sizeof(reg_value) * (size_t)(vs->n + 1));
        vs->v[vs->n++] = v;
        p = end;
    }
    free(x);
}

static int values_save(const char *dir, const reg_values *vs)
{
    size_t cap = 256, len = 0;
    char *buf = malloc(cap);
    buf[0] = '\0';
    raw_append(&buf, &len, &cap, "<values>\n");
    for (int i = 0; i < vs->n; i++)
    {
        const reg_value *v = &vs->v[i];
        raw_append(&buf, &len, &cap, "<value name=\"");
        xml_escape_append(&buf, &len, &cap, v->name, strlen(v->name));
        raw_append(&buf, &len, &cap, "\"\ntype=\"");
        raw_append(&buf, &len, &cap, vtype_names[v->type]);
        raw_append(&buf, &len, &cap, "\">");
        if (v->type == V_MULTI)
        {
            raw_append(&buf, &len, &cap, "\n");
            for (size_t o = 0; o < v->len; o += strlen(v->data + o) + 1)
            {
                raw_append(&buf, &len, &cap, "<string>");
                xml_escape_append(&buf, &len, &cap, v->data + o, strlen(v->data + o));
                raw_append(&buf, &len, &cap, "</string>\n");
            }
        }
        else if (v->type == V_BYTES)
        {
            char *e = b64_encode((const unsigned char *)v->data, v->len);
            raw_append(&buf, &len, &cap, e);
            free(e);
        }
        else
        {
            xml_escape_append(&buf, &len, &cap, v->data, strlen(v->data));
        }
        raw_append(&buf, &len, &cap, "</value>\n");
    }
    raw_append(&buf, &len, &cap, "</values>\n");
    char path[4200];
    snprintf(path, sizeof path, "%s/values.xml", dir);
    int rc = write_file_atomic(path, buf, len);
    free(buf);
    return rc;
}

static int find_value(const reg_values *vs, const char *name)
{
    for (int i = 0; i < vs->n; i++)
    {
        if (strcmp(vs->v[i].name, name) == 0)
        {
            return i;
        }
    }
    /* Windows compares value names without case; Mono keeps the case it was given. */
    for (int i = 0; i < vs->n; i++)
    {
        if (strcasecmp(vs->v[i].name, name) == 0)
        {
            return i;
        }
    }
    return -1;
}

static int dir_exists(const char *dir)
{
    struct stat st;
    return stat(dir, &st) == 0 && S_ISDIR(st.st_mode);
}

static uint32_t reg_create_key(int32_t hkey, const uint16_t *subKey)
{
    char *dir = key_dir(hkey, subKey);
    if (dir == NULL)
    {
        return ERROR_INVALID_PARAMETER;
    }
    uint32_t rc = mkdirs(dir) == 0 ? ERROR_SUCCESS : ERROR_ACCESS_DENIED;
    free(dir);
    return rc;
}

static uint8_t reg_key_exists(int32_t hkey, const uint16_t *subKey)
{
    char *dir = key_dir(hkey, subKey);
    uint8_t r = dir != NULL && dir_exists(dir);
    free(dir);
    return r;
}

/* Decodes n bytes of UTF-16 into UTF-8, dropping the trailing NULs. */
static char *utf16_bytes(const void *data, uint32_t size)
{
    size_t chars = size / 2;
    const uint16_t *w = data;
    while (chars > 0 && w[chars - 1] == 0)
    {
        chars--;
    }
    return data ? w2u_n(w, chars) : strdup("");
}

static uint32_t reg_set_value(int32_t hkey, const uint16_t *subKey, const uint16_t *valueName, uint32_t type, const void *data, uint32_t size)
{
    char *dir = key_dir(hkey, subKey);
    if (dir == NULL)
    {
        return ERROR_INVALID_PARAMETER;
    }
    if (mkdirs(dir) != 0)
    {
        free(dir);
        return ERROR_ACCESS_DENIED;
    }
    reg_value v = {0};
    v.name = valueName ? w2u(valueName) : strdup("");
    switch (type)
    {
    case 1: /* REG_SZ */
    case 2: /* REG_EXPAND_SZ */
        v.type = type == 1 ? V_STRING : V_EXPAND;
        v.data = utf16_bytes(data, size);
        v.len = strlen(v.data);
        break;
    case 4: /* REG_DWORD: the wrapper packs the value itself into the pointer argument. */
        v.type = V_INT;
        if (asprintf(&v.data, "%d", (int32_t)(uint32_t)(uintptr_t)data) < 0)
        {
            v.data = strdup("0");
        }
        v.len = strlen(v.data);
        break;
    case 11: /* REG_QWORD: a pointer to 8 bytes. */
    {
        int64_t q = 0;
        if (data != NULL && size >= 8)
        {
            memcpy(&q, data, 8);
        }
        v.type = V_QWORD;
        if (asprintf(&v.data, "%lld", (long long)q) < 0)
        {
            v.data = strdup("0");
        }
        v.len = strlen(v.data);
        break;
    }
    case 7: /* REG_MULTI_SZ: "a\0b" in UTF-16, with or without the closing NULs. */
    {
        size_t chars = size / 2;
        const uint16_t *w = data;
        while (chars > 0 && w[chars - 1] == 0)
        {
            chars--;
        }
        v.type = V_MULTI;
        v.data = malloc(chars * 3 + 2);
        v.len = 0;
        size_t start = 0;
        for (size_t i = 0; i <= chars; i++)
        {
            if (i == chars || w[i] == 0)
            {
                char *u = w2u_n(w + start, i - start);
                memcpy(v.data + v.len, u, strlen(u) + 1);
                v.len += strlen(u) + 1;
                free(u);
                start = i + 1;
            }
        }
        if (chars == 0)
        {
            v.len = 0;
        }
        break;
    }
    default: /* REG_BINARY and the rest: the bytes as given. */
        v.type = V_BYTES;
        v.data = malloc(size + 1);
        if (data != NULL && size > 0)
        {
            memcpy(v.data, data, size);
        }
        v.len = data ? size : 0;
        break;
    }
    int fd = world_lock();
    reg_values vs;
    values_load(dir, &vs);
    int i = find_value(&vs, v.name);
    if (i >= 0)
    {
        free(vs.v[i].name);
        free(vs.v[i].data);
        vs.v[i] = v;
    }
    else
    {
        vs.v = realloc(vs.v, sizeof(reg_value) * (size_t)(vs.n + 1));
        vs.v[vs.n++] = v;
    }
    int rc = values_save(dir, &vs);
    world_unlock(fd);
    values_free(&vs);
    free(dir);
    return rc == 0 ? ERROR_SUCCESS : ERROR_ACCESS_DENIED;
}

static uint32_t reg_get_value(int32_t hkey, const uint16_t *subKey, const uint16_t *valueName, uint32_t *type, void **pData, uint32_t *size)
{
    char *dir = key_dir(hkey, subKey);
    if (dir == NULL || size == NULL || pData == NULL)
    {
        free(dir);
        return ERROR_INVALID_PARAMETER;
    }
    if (!dir_exists(dir))
    {
        free(dir);
        return ERROR_FILE_NOT_FOUND;
    }
    reg_values vs;
    values_load(dir, &vs);
    free(dir);
    char *name = valueName ? w2u(valueName) : strdup("");
    int i = find_value(&vs, name);
    free(name);
    if (i < 0)
    {
        values_free(&vs);
        return ERROR_FILE_NOT_FOUND;
    }
    reg_value *v = &vs.v[i];
    /* The value as Windows returns it. */
    unsigned char *out = NULL;
    size_t outlen = 0;
    switch (v->type)
    {
    case V_STRING:
    case V_EXPAND:
    {
        size_t n = 0;
        uint16_t *w = u2w(v->data, &n);
        out = (unsigned char *)w;
        outlen = (n + 1) * 2;
        break;
    }
    case V_INT:
    {
        int32_t d = (int32_t)strtoll(v->data, NULL, 10);
        out = malloc(4);
        memcpy(out, &d, 4);
        outlen = 4;
        break;
    }
    case V_QWORD:
    {
        int64_t q = strtoll(v->data, NULL, 10);
        out = malloc(8);
        memcpy(out, &q, 8);
        outlen = 8;
        break;
    }
    case V_BYTES:
        out = malloc(v->len + 1);
        memcpy(out, v->data, v->len);
        outlen = v->len;
        break;
    case V_MULTI:
    {
        out = malloc(v->len * 2 + 4);
        for (size_t o = 0; o < v->len; o += strlen(v->data + o) + 1)
        {
            size_t n = u2w_buf(v->data + o, (uint16_t *)(out + outlen), strlen(v->data + o) + 1);
            outlen += (n + 1) * 2;
        }
        memset(out + outlen, 0, 2);
        outlen += 2;
        break;
    }
    }
    if (type != NULL)
    {
        *type = vtype_reg[v->type];
    }
    uint32_t rc = ERROR_SUCCESS;
    if (*pData != NULL)
    {
        if (*size < outlen)
        {
            rc = ERROR_MORE_DATA;
        }
        else
        {
            memcpy(*pData, out, outlen);
        }
    }
    *size = (uint32_t)outlen;
    free(out);
    values_free(&vs);
    return rc;
}

static int remove_tree(const char *path)
{
    DIR *d = opendir(path);
    if (d == NULL)
    {
        return unlink(path);
    }
    struct dirent *de;
    while ((de = readdir(d)) != NULL)
    {
        if (!strcmp(de->d_name, ".") || !strcmp(de->d_name, ".."))
        {
            continue;
        }
        char *child = NULL;
        if (asprintf(&child, "%s/%s", path, de->d_name) >= 0)
        {
            remove_tree(child);
            free(child);
        }
    }
    closedir(d);
    return rmdir(path);
}

EXPORT uint32_t CNWWAPI_CreateRegKey(int32_t hkey, const uint16_t *subKey)
{
    return reg_create_key(hkey, subKey);
}

EXPORT uint32_t CNWWAPI_CreateHKCURegKeyWithImpAuth(const uint16_t *subKey)
{
    return reg_create_key(2, subKey);
}

EXPORT uint8_t CNWWAPI_IsExistsRegKey(int32_t hkey, const uint16_t *subKey)
{
    return reg_key_exists(hkey, subKey);
}

EXPORT uint8_t CNWWAPI_IsExistsHKCURegKeyWithImpAuth(const uint16_t *subKey)
{
    return reg_key_exists(2, subKey);
}

EXPORT uint32_t CNWWAPI_SHSetValue(int32_t hkey, const uint16_t *subKey, const uint16_t *value, uint32_t type, const void *data, uint32_t size)
{
    return reg_set_value(hkey, subKey, value, type, data, size);
}

EXPORT uint32_t CNWWAPI_SHSetHKCUValueWithImpAuth(const uint16_t *subKey, const uint16_t *value, uint32_t type, const void *data, uint32_t size)
{
    return reg_set_value(2, subKey, value, type, data, size);
}

EXPORT uint32_t CNWWAPI_SHGetValue(int32_t hkey, const uint16_t *subKey, const uint16_t *value, uint32_t *type, void **data, uint32_t *size)
{
    return reg_get_value(hkey, subKey, value, type, data, size);
}

EXPORT uint32_t CNWWAPI_SHGetHKCUValueWithImpAuth(const uint16_t *subKey, const uint16_t *value, uint32_t *type, void **data, uint32_t *size)
{
    return reg_get_value(2, subKey, value, type, data, size);
}

EXPORT uint32_t CNWWAPI_SHDeleteKey(int32_t hkey, const uint16_t *subKey)
{
    char *dir = key_dir(hkey, subKey);
    if (dir == NULL)
    {
        return ERROR_INVALID_PARAMETER;
    }
    uint32_t rc = !dir_exists(dir) ? ERROR_FILE_NOT_FOUND : remove_tree(dir) == 0 ? ERROR_SUCCESS : ERROR_ACCESS_DENIED;
    free(dir);
    return rc;
}

/* ---------------------------------------------------------------- proxy credential store */

/* <world>/credentials.txt: "target<TAB>user<TAB>password" per line. */
typedef struct
{
    char *target, *user, *password;
} cred;

static void clean_field(char *s)
{
    for (; s && *s; s++)
    {
        if (*s == '\t' || *s == '\n' || *s == '\r')
        {
            *s = ' ';
        }
    }
}

static int creds_load(cred **out)
{
    char *path = world_path("credentials.txt");
    char *text = read_file(path, NULL);
    free(path);
    int n = 0;
    *out = NULL;
    char *save = NULL;
    for (char *line = text ? strtok_r(text, "\n", &save) : NULL; line; line = strtok_r(NULL, "\n", &save))
    {
        char *t1 = strchr(line, '\t');
        char *t2 = t1 ? strchr(t1 + 1, '\t') : NULL;
        if (t2 == NULL)
        {
            continue;
        }
        *t1 = *t2 = '\0';
        *out = realloc(*out, sizeof(cred) * (size_t)(n + 1));
        (*out)[n].target = strdup(line);
        (*out)[n].user = strdup(t1 + 1);
        (*out)[n].password = strdup(t2 + 1);
        n++;
    }
    free(text);
    return n;
}

static void creds_save(cred *c, int n)
{
    size_t cap = 16, len = 0;
    char *buf = malloc(cap);
    buf[0] = '\0';
    for (int i = 0; i < n; i++)
    {
        char *line = NULL;
        if (asprintf(&line, "%s\t%s\t%s\n", c[i].target, c[i].user, c[i].password) >= 0)
        {
            raw_append(&buf, &len, &cap, line);
            free(line);
        }
    }
    char *path = world_path("credentials.txt");
    write_file_atomic(path, buf, len);
    free(path);
    free(buf);
}

static void creds_free(cred *c, int n)
{
    for (int i = 0; i < n; i++)
    {
        free(c[i].target);
        free(c[i].user);
        free(c[i].password);
    }
    free(c);
}

EXPORT uint8_t CNWWAPI_ReadProxy(TagProxyInfo *info)
{
    if (info == NULL || info->TargetName == NULL)
    {
        return 0;
    }
    char *target = w2u(info->TargetName);
    cred *c;
    int n = creds_load(&c);
    uint8_t found = 0;
    for (int i = 0; i < n; i++)
    {
        if (strcmp(c[i].target, target) == 0)
        {
            u2w_buf(c[i].user, info->UserName, 513);
            u2w_buf(c[i].password, info->Password, 256);
            found = 1;
        }
    }
    creds_free(c, n);
    free(target);
    return found;
}

EXPORT uint8_t CNWWAPI_WriteProxy(TagProxyInfo info)
{
    if (info.TargetName == NULL)
    {
        return 0;
    }
    char *target = w2u(info.TargetName);
    char *user = w2u_n(info.UserName, wlen(info.UserName) < 513 ? wlen(info.UserName) : 512);
    char *password = w2u_n(info.Password, wlen(info.Password) < 256 ? wlen(info.Password) : 255);
    clean_field(target);
    clean_field(user);
    clean_field(password);
    int fd = world_lock();
    cred *c;
    int n = creds_load(&c);
    int i = 0;
    while (i < n && strcmp(c[i].target, target) != 0)
    {
        i++;
    }
    if (i == n)
    {
        c = realloc(c, sizeof(cred) * (size_t)(n + 1));
        c[n].target = strdup(target);
        n++;
    }
    else
    {
        free(c[i].user);
        free(c[i].password);
    }
    c[i].user = user;
    c[i].password = password;
    creds_save(c, n);
    world_unlock(fd);
    creds_free(c, n);
    free(target);
    return 1;
}

EXPORT uint8_t CNWWAPI_DeleteProxy(const uint16_t *targetName)
{
    char *target = w2u(targetName);
    if (target == NULL)
    {
        return 0;
    }
    int fd = world_lock();
    cred *c;
    int n = creds_load(&c);
    int kept = 0;
    uint8_t deleted = 0;
    for (int i = 0; i < n; i++)
    {
        if (strcmp(c[i].target, target) == 0)
        {
            free(c[i].target);
            free(c[i].user);
            free(c[i].password);
            deleted = 1;
        }
        else
        {
            c[kept++] = c[i];
        }
    }
    if (deleted)
    {
        creds_save(c, kept);
    }
    world_unlock(fd);
    creds_free(c, kept);
    free(target);
    return deleted;
}

/* The dialog is answered by what the world says the user types: [proxy_dialog] with
   user, password, save (0/1) and answer (ok/cancel). Without that record the user cancels. */
EXPORT uint8_t CNWWAPI_ShowUIInputProxy(TagInputProxyInfo *info)
{
    if (info == NULL)
    {
        return 0;
    }
    char *caption = w2u(info->Caption);
    char *message = w2u(info->Message);
    char *line = NULL;
    if (asprintf(&line, "proxy\t%s\t%s", caption ? caption : "", message ? message : "") >= 0)
    {
        clean_field(line + 6);
        log_world("dialogs.log", line);
        free(line);
    }
    free(caption);
    free(message);
    world w;
    world_load(&w);
    world_rec *r = world_find(&w, "proxy_dialog", NULL, NULL);
    const char *answer = world_get(r, "answer");
    uint8_t ok = r != NULL && (answer == NULL || strcasecmp(answer, "ok") == 0);
    if (ok)
    {
        u2w_buf(world_get(r, "user"), info->UserName, 513);
        u2w_buf(world_get(r, "password"), info->Password, 256);
        info->IsSave = (int8_t)world_is_true(world_get(r, "save"), info->IsSave);
    }
    world_free(&w);
    return ok;
}

/* ---------------------------------------------------------------- firewall */

/* <world>/firewall.txt: "name<TAB>program path<TAB>profile<TAB>description" per rule. */
EXPORT int32_t CNWWAPI_AddFireawllSetting(const uint16_t *path, const uint16_t *name, int32_t profile, const uint16_t *description)
{
    if (path == NULL || name == NULL || wlen(path) == 0 || wlen(name) == 0 || profile < 0 || profile > 3)
    {
        return CNWWAPI_ERR_PARAM;
    }
    char *p = w2u(path), *n = w2u(name), *d = description ? w2u(description) : strdup("");
    clean_field(p);
    clean_field(n);
    clean_field(d);
    char *line = NULL;
    int rc = CNWWAPI_ERR_OTHER;
    if (asprintf(&line, "%s\t%s\t%d\t%s", n, p, profile, d) >= 0)
    {
        int fd = world_lock();
        char *file = world_path("firewall.txt");
        rc = append_line(file, line) == 0 ? CNWWAPI_OK : CNWWAPI_ERR_OTHER;
        free(file);
        world_unlock(fd);
        free(line);
    }
    free(p);
    free(n);
    free(d);
    return rc;
}

EXPORT int32_t CNWWAPI_RemoveFirewallSetting(const uint16_t *path, const uint16_t *name)
{
    if (path == NULL || name == NULL)
    {
        return CNWWAPI_ERR_PARAM;
    }
    char *p = w2u(path), *n = w2u(name);
    clean_field(p);
    clean_field(n);
    int fd = world_lock();
    char *file = world_path("firewall.txt");
    char *text = read_file(file, NULL);
    size_t cap = 16, len = 0;
    char *out = malloc(cap);
    out[0] = '\0';
    char *save = NULL;
    for (char *line = text ? strtok_r(text, "\n", &save) : NULL; line; line = strtok_r(NULL, "\n", &save))
    {
        char *t1 = strchr(line, '\t');
        char *t2 = t1 ? strchr(t1 + 1, '\t') : NULL;
        int match = t2 != NULL && (size_t)(t1 - line) == strlen(n) && strncmp(line, n, strlen(n)) == 0 &&
                    (size_t)(t2 - t1 - 1) == strlen(p) && strncasecmp(t1 + 1, p, strlen(p)) == 0;
        if (!match)
        {
            raw_append(&out, &len, &cap, line);
            raw_append(&out, &len, &cap, "\n");
        }
    }
    if (text != NULL)
    {
        write_file_atomic(file, out, len);
    }
    world_unlock(fd);
    free(text);
    free(out);
    free(file);
    free(p);
    free(n);
    return CNWWAPI_OK;
}

/* ---------------------------------------------------------------- printers */

static int queue_exists(const char *name)
{
    char *dir = queue_dir(name);
    int r = dir != NULL && name != NULL && *name != '\0' && dir_exists(dir);
    free(dir);
    return r;
}

/* The default printer: <world>/default_printer, when that queue exists. */
static uint8_t get_default_printer(uint16_t *buf, uint32_t *size)
{
    if (size == NULL)
    {
        return 0;
    }
    char *path = world_path("default_printer");
    char *name = read_file(path, NULL);
    free(path);
    if (name != NULL)
    {
        name[strcspn(name, "\r\n")] = '\0';
    }
    if (name == NULL || !queue_exists(name))
    {
        free(name);
        *size = 0;
        return 0;
    }
    size_t n = 0;
    uint16_t *w = u2w(name, &n);
    free(name);
    uint8_t ok = 0;
    if (buf != NULL && *size >= n + 1)
    {
        memcpy(buf, w, (n + 1) * 2);
        ok = 1;
    }
    *size = (uint32_t)(n + 1);
    free(w);
    return ok;
}

static uint8_t set_default_printer(const uint16_t *printer)
{
    char *name = w2u(printer);
    uint8_t ok = 0;
    if (name != NULL && queue_exists(name))
    {
        char *path = world_path("default_printer");
        ok = write_file_atomic(path, name, strlen(name)) == 0;
        free(path);
    }
    free(name);
    return ok;
}

/* A test page is a job file written into the queue's folder. */
static uint8_t test_print(const uint16_t *printer)
{
    char *name = w2u(printer);
    if (name == NULL || !queue_exists(name))
    {
        free(name);
        return 0;
    }
    char *dir = queue_dir(name);
    char *portfile = NULL;
    char *port = NULL;
    if (asprintf(&portfile, "%s/port", dir) >= 0)
    {
        port = read_file(portfile, NULL);
        free(portfile);
    }
    if (port != NULL)
    {
        port[strcspn(port, "\r\n")] = '\0';
    }
    uint8_t ok = 0;
    for (int i = 1; i < 10000 && !ok; i++)
    {
        char *job = NULL;
        if (asprintf(&job, "%s/job-%04d.txt", dir, i) < 0)
        {
            break;
        }
        int fd = open(job, O_WRONLY | O_CREAT | O_EXCL | O_CLOEXEC, 0644);
        free(job);
        if (fd < 0)
        {
            if (errno == EEXIST)
            {
                continue;
            }
            break;
        }
        char *content = NULL;
        int len = asprintf(&content, "TEST PAGE\nprinter: %s\nport: %s\n", name, port ? port : "");
        ok = len > 0 && write(fd, content, (size_t)len) == len;
        free(content);
        close(fd);
    }
    free(port);
    free(dir);
    free(name);
    return ok;
}

/* [pc] windows_manages_default_printer = 1 when "Let Windows manage my default printer" is on. */
static uint8_t os_manages_default_printer(void)
{
    char buf[16];
    return (uint8_t)world_is_true(world_setting("pc", "windows_manages_default_printer", buf, sizeof buf), 0);
}

EXPORT uint8_t CNWWAPI_GetDefaultPrinter(uint16_t *buf, uint32_t *size) { return get_default_printer(buf, size); }
EXPORT uint8_t CNWWAPI_GetDefaultPrinterWithImpAuth(uint16_t *buf, uint32_t *size) { return get_default_printer(buf, size); }
EXPORT uint8_t CNWWAPI_SetDefaultPrinter(const uint16_t *name) { return set_default_printer(name); }
EXPORT uint8_t CNWWAPI_SetDefaultPrinterWithImpAuth(const uint16_t *name) { return set_default_printer(name); }
EXPORT uint8_t CNWWAPI_TestPrint(const uint16_t *name) { return test_print(name); }
EXPORT uint8_t CNWWAPI_TestPrintForUserAuthority(const uint16_t *name) { return test_print(name); }
EXPORT uint8_t CNWWAPI_CheckOSDefPrinterFuncStatus(void) { return os_manages_default_printer(); }
EXPORT uint8_t CNWWAPI_CheckOSDefPrinterFuncStatusWithImpAuth(void) { return os_manages_default_printer(); }

/* Ports: the world's USB printers ([printer] usb_port), the ports of the queues, and the ports
   every Windows has. PORT_INFO_1 entries (one pointer each) followed by their UTF-16 names. */
EXPORT uint8_t CNWWAPI_EnumPorts(void *buf, uint32_t cbBuf, uint32_t *cbNeeded, uint32_t *returned)
{
    if (cbNeeded == NULL || returned == NULL)
    {
        return 0;
    }
    char *names[512];
    int n = 0;
    const char *fixed[] = {"LPT1:", "COM1:", "FILE:", "PORTPROMPT:"};
    for (int i = 0; i < 4; i++)
    {
        names[n++] = strdup(fixed[i]);
    }
    world w;
    world_load(&w);
    for (world_rec *r = world_next(&w, "printer", NULL); r && n < 500; r = world_next(&w, "printer", r))
    {
        const char *port = world_get(r, "usb_port");
        if (port != NULL && *port)
        {
            names[n++] = strdup(port);
        }
    }
    world_free(&w);
    char *qroot = world_path("queues");
    DIR *d = opendir(qroot);
    struct dirent *de;
    while (d != NULL && (de = readdir(d)) != NULL && n < 510)
    {
        if (de->d_name[0] == '.')
        {
            continue;
        }
        char *pf = NULL;
        if (asprintf(&pf, "%s/%s/port", qroot, de->d_name) >= 0)
        {
            char *port = read_file(pf, NULL);
            if (port != NULL)
            {
                port[strcspn(port, "\r\n")] = '\0';
                if (*port)
                {
                    names[n++] = port;
                }
                else
                {
                    free(port);
                }
            }
            free(pf);
        }
    }
    if (d != NULL)
    {
        closedir(d);
    }
    free(qroot);
    /* One entry per port name. */
    int m = 0;
    for (int i = 0; i < n; i++)
    {
        int dup = 0;
        for (int j = 0; j < m; j++)
        {
            dup |= strcasecmp(names[j], names[i]) == 0;
        }
        if (dup)
        {
            free(names[i]);
        }
        else
        {
            names[m++] = names[i];
        }
    }
    size_t need = (size_t)m * sizeof(void *);
    for (int i = 0; i < m; i++)
    {
        need += (strlen(names[i]) + 1) * 2;
    }
    *cbNeeded = (uint32_t)need;
    uint8_t ok;
    if (buf == NULL || cbBuf < need)
    {
        /* The size query answers true with the size; a short buffer fails. */
        *returned = 0;
        ok = buf == NULL;
    }
    else
    {
        uint16_t **entries = buf;
        uint16_t *str = (uint16_t *)((char *)buf + (size_t)m * sizeof(void *));
        for (int i = 0; i < m; i++)
        {
            entries[i] = str;
            str += u2w_buf(names[i], str, strlen(names[i]) + 1) + 1;
        }
        *returned = (uint32_t)m;
        ok = 1;
    }
    for (int i = 0; i < m; i++)
    {
        free(names[i]);
    }
    return ok;
}

/* ---------------------------------------------------------------- INI */

/* GetPrivateProfileString over a UTF-8/ANSI or UTF-16LE (BOM) file; names compare without case.
   The caller's buffer holds 4096 characters. */
EXPORT uint8_t CNWWAPI_GetStringFromINI(const uint16_t *iniPath, const uint16_t *section, const uint16_t *key, uint16_t *ret)
{
    if (ret == NULL)
    {
        return 0;
    }
    ret[0] = 0;
    char *p = w2u(iniPath), *s = w2u(section), *k = w2u(key);
    char *path = p ? win_path(p) : NULL;
    size_t len = 0;
    char *raw = path ? read_file(path, &len) : NULL;
    char *text = raw;
    if (raw != NULL && len >= 2 && (unsigned char)raw[0] == 0xFF && (unsigned char)raw[1] == 0xFE)
    {
        text = w2u_n((const uint16_t *)(raw + 2), (len - 2) / 2);
        free(raw);
    }
    else if (raw != NULL && len >= 3 && !memcmp(raw, "\xEF\xBB\xBF", 3))
    {
        memmove(raw, raw + 3, len - 2);
    }
    uint8_t found = 0;
    int in_section = 0;
    char *save = NULL;
    for (char *line = (text && s && k) ? strtok_r(text, "\r\n", &save) : NULL; line && !found; line = strtok_r(NULL, "\r\n", &save))
    {
        while (isspace((unsigned char)*line))
        {
            line++;
        }
        if (*line == '[')
        {
            char *e = strchr(line, ']');
            in_section = e != NULL && (size_t)(e - line - 1) == strlen(s) && strncasecmp(line + 1, s, strlen(s)) == 0;
            continue;
        }
        char *eq = strchr(line, '=');
        if (!in_section || *line == ';' || eq == NULL)
        {
            continue;
        }
        char *ke = eq;
        while (ke > line && isspace((unsigned char)ke[-1]))
        {
            ke--;
        }
        if ((size_t)(ke - line) == strlen(k) && strncasecmp(line, k, strlen(k)) == 0)
        {
            char *v = eq + 1;
            while (isspace((unsigned char)*v))
            {
                v++;
            }
            char *ve = v + strlen(v);
            while (ve > v && isspace((unsigned char)ve[-1]))
            {
                *--ve = '\0';
            }
            if (ve - v >= 2 && (*v == '"' || *v == '\'') && ve[-1] == *v)
            {
                ve[-1] = '\0';
                v++;
            }
            u2w_buf(v, ret, 4096);
            found = 1;
        }
    }
    free(text);
    free(path);
    free(p);
    free(s);
    free(k);
    return found;
}

/* ---------------------------------------------------------------- PC state */

/* [adapter] records: index, name, description, type (wired | wireless | other), connected,
   gateway. ConnectMode: 1 wired, 2 wireless, 0 other. */
EXPORT uint8_t CNWWAPI_GetAdaptersInfo(TagAdaptersInfo *buf, int32_t *count)
{
    if (count == NULL)
    {
        return 0;
    }
    world w;
    world_load(&w);
    int n = 0;
    for (world_rec *r = world_next(&w, "adapter", NULL); r; r = world_next(&w, "adapter", r))
    {
        if (buf != NULL && n < *count)
        {
            TagAdaptersInfo *a = &buf[n];
            memset(a, 0, sizeof *a);
            const char *type = world_get(r, "type");
            a->IfIndex = (uint32_t)world_get_long(r, "index", n + 1);
            a->IsConnect = (int8_t)world_is_true(world_get(r, "connected"), 0);
            a->ConnectMode = type == NULL ? 0 : !strcasecmp(type, "wired") ? 1 : !strcasecmp(type, "wireless") ? 2 : 0;
            u2w_buf(world_get(r, "description") ? world_get(r, "description") : world_get(r, "name"), a->Description, 512);
            u2w_buf(world_get(r, "name"), a->FriendlyName, 512);
            u2w_buf(world_get(r, "gateway"), a->Ipv4DefaultGateway, 64);
        }
        n++;
    }
    world_free(&w);
    if (buf != NULL && n > *count)
    {
        n = *count;
    }
    *count = n;
    return 1;
}

/* [pc] internet = 0 when the PC has no internet connection (default 1). */
EXPORT uint8_t CNWWAPI_IsInternetEnable(void)
{
    char buf[16];
    return (uint8_t)world_is_true(world_setting("pc", "internet", buf, sizeof buf), 1);
}

/* [pc] location_denied = 1 when the location service is off for applications (default 0). */
EXPORT uint8_t CNWWAPI_IsDeniedLocationService(void)
{
    char buf[16];
    return (uint8_t)world_is_true(world_setting("pc", "location_denied", buf, sizeof buf), 0);
}

/* The default browser: [pc] browser (empty: none), else the stand-in browser built beside this
   library (bin/esetup-browser), which records each URL it is asked to open in browser.log. */
EXPORT uint8_t CNWWAPI_GetDefaultBrowserPath(uint16_t *ret)
{
    if (ret == NULL)
    {
        return 0;
    }
    ret[0] = 0;
    char buf[1024];
    const char *browser = world_setting("pc", "browser", buf, sizeof buf);
    char *def = NULL;
    if (browser == NULL)
    {
        char *dir = lib_dir((const void *)CNWWAPI_GetDefaultBrowserPath);
        if (dir != NULL && asprintf(&def, "%s/../bin/esetup-browser", dir) >= 0)
        {
            char *real = realpath(def, NULL);
            if (real != NULL)
            {
                free(def);
                def = real;
            }
            browser = def;
        }
        free(dir);
    }
    uint8_t ok = browser != NULL && *browser != '\0';
    if (ok)
    {
        u2w_buf(browser, ret, 260);
    }
    free(def);
    return ok;
}

/* A shortcut file: on the desktop (<world>/desktop/<file name>) or at destPath. An existing
   shortcut is kept unless isNeedUpdate. */
EXPORT uint8_t CNWWAPI_CreateLink(const uint16_t *destPath, const uint16_t *linkURL, int32_t isNeedUpdate, int32_t isCreateDesktop)
{
    char *dest = w2u(destPath), *url = w2u(linkURL);
    char *path = NULL;
    if (dest != NULL && *dest && url != NULL)
    {
        if (isCreateDesktop)
        {
            char *base = strrchr(dest, '\\');
            char *slash = strrchr(dest, '/');
            base = slash > base ? slash : base;
            char *desk = world_path("desktop");
            mkdirs(desk);
            if (asprintf(&path, "%s/%s", desk, base ? base + 1 : dest) < 0)
            {
                path = NULL;
            }
            free(desk);
        }
        else
        {
            path = win_path(dest);
        }
    }
    uint8_t ok = 0;
    if (path != NULL)
    {
        struct stat st;
        if (!isNeedUpdate && stat(path, &st) == 0)
        {
            ok = 1;
        }
        else
        {
            char *content = NULL;
            int len = asprintf(&content, "[InternetShortcut]\r\nURL=%s\r\n", url);
            ok = len > 0 && write_file_atomic(path, content, (size_t)len) == 0;
            free(content);
        }
    }
    free(path);
    free(dest);
    free(url);
    return ok;
}

/* The system time as a FILETIME (100 ns since 1601-01-01 UTC), in decimal. */
EXPORT uint8_t CNWWAPI_GetSystemTimeAsFileTime(uint16_t *ret)
{
    if (ret == NULL)
    {
        return 0;
    }
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    unsigned long long ft = (unsigned long long)ts.tv_sec * 10000000ULL + (unsigned long long)ts.tv_nsec / 100ULL + 116444736000000000ULL;
    char text[32];
    snprintf(text, sizeof text, "%llu", ft);
    u2w_buf(text, ret, 260);
    return 1;
}
