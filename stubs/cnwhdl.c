/*
 * Stand-in for the maker's download library x86\cnwhdl.dll / x64\cnwhdl6.dll (Selnevel.IJ.Setup.Net.Cnwhdl, NativeMethods):
 * downloads a URL into a file, reporting progress through the caller's callback, with cancel
 * and proxy credentials.
 *
 * The code's download hosts (downloads.example, downloads-test.example) are served by the stand-in
 * download server that ESETUP_DOWNLOAD_SERVER names: either a folder (default: the server folder
 * built beside the stand-ins, build/server) holding <host>/<path>, or an http://127.0.0.1:<port>
 * address of a server on this machine serving the same tree. The URLs in the code stay as they are.
 * Other http:// URLs are fetched as they are; other https:// hosts can't be reached here.
 *
 * What the network is like comes from the stand-in world: [pc] internet = 0 (no connection),
 * [proxy] user/password (a proxy that answers 407 unless those credentials are given),
 * [network] bytes_per_second (a slow line: the download runs on its own thread and can be
 * cancelled).
 */
#define _GNU_SOURCE
#include "world.h"

#include <ctype.h>
#include <errno.h>
#include <netdb.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

/* CnwhdlError */
#define CNWHDL_SUCCESS 0
#define CNWHDL_ERR_PARAM (-1)
#define CNWHDL_ERR_MEMORY (-2)
#define CNWHDL_ERR_LOCKED (-3)

/* CnwhdlDownloadState */
#define ST_PROCESSING 1
#define ST_COMPLETE 0
#define ST_CANCELED (-1)
#define ST_ERR_OTHER (-2)
#define ST_ERR_NETWORK (-3)
#define ST_ERR_PROXY (-4)
#define ST_ERR_TIMEOUT (-5)
#define ST_ERR_FILE (-6)

/* CnwhdlMethod.TagDownloadStateInfo: 40 bytes, passed to the callback by value. */
typedef struct
{
    void *Instance;
    void *LibCallerInstance;
    uint64_t CurrentSize;
    uint64_t TotalSize;
    int32_t DownloadState;
} TagDownloadStateInfo;

/* CnwhdlMethod.TagProxyCredential: two UTF-16 strings the wrapper keeps alive. */
typedef struct
{
    const uint16_t *Username;
    const uint16_t *Password;
} TagProxyCredential;

_Static_assert(sizeof(TagDownloadStateInfo) == 40, "TagDownloadStateInfo layout");

typedef void (*download_cb)(TagDownloadStateInfo info);

typedef struct
{
    char *user;
    char *password;
    volatile int cancel;
    volatile int busy;
    int has_thread;
    pthread_t thread;
    /* the running download */
    void *caller;
    char *url;
    char *output;
    download_cb cb;
    long rate;
} instance;

EXPORT void *CNWHDL_CreateInstance(void)
{
    return calloc(1, sizeof(instance));
}

static void join(instance *in)
{
    if (in->has_thread)
    {
        pthread_join(in->thread, NULL);
        in->has_thread = 0;
    }
}

EXPORT void CNWHDL_DestroyInstance(void *handle)
{
    instance *in = handle;
    if (in == NULL)
    {
        return;
    }
    in->cancel = 1;
    join(in);
    free(in->user);
    free(in->password);
    free(in->url);
    free(in->output);
    free(in);
}

EXPORT int32_t CNWHDL_SetCredential(void *handle, TagProxyCredential cred)
{
    instance *in = handle;
    if (in == NULL)
    {
        return CNWHDL_ERR_PARAM;
    }
    free(in->user);
    free(in->password);
    in->user = w2u(cred.Username);
    in->password = w2u(cred.Password);
    return CNWHDL_SUCCESS;
}

static void report(instance *in, uint64_t cur, uint64_t total, int32_t state)
{
    TagDownloadStateInfo info = {in, in->caller, cur, total, state};
    in->cb(info);
}

static int is_download_host(const char *host)
{
    return strcasecmp(host, "downloads.example") == 0 || strcasecmp(host, "downloads-test.example") == 0;
}

static char *percent_decode(const char *s)
{
    char *out = malloc(strlen(s) + 1);
    size_t o = 0;
    for (; *s && *s != '?' && *s != '#'; s++)
    {
        if (*s == '%' && isxdigit((unsigned char)s[1]) && isxdigit((unsigned char)s[2]))
        {
            char hex[3] = {s[1], s[2], 0};
            out[o++] = (char)strtol(hex, NULL, 16);
            s += 2;
        }
        else
        {
            out[o++] = *s;
        }
    }
    out[o] = '\0';
    return out;
}

/* The default server: the folder built beside this library. */
static char *server_setting(void)
{
    const char *s = getenv("ESETUP_DOWNLOAD_SERVER");
    if (s != NULL && *s)
    {
        return strdup(s);
    }
    char *dir = lib_dir((const void *)CNWHDL_CreateInstance);
    char *res = NULL;
    if (dir != NULL && asprintf(&res, "%s/../server", dir) < 0)
    {
        res = NULL;
    }
    free(dir);
    return res;
}

/* Splits scheme://host[:port]/path. */
static int parse_url(const char *url, char *scheme, char *host, int *port, const char **path)
{
    const char *p = strstr(url, "://");
    if (p == NULL || (size_t)(p - url) >= 16)
    {
        return -1;
    }
    snprintf(scheme, 16, "%.*s", (int)(p - url), url);
    p += 3;
    size_t hl = strcspn(p, ":/?#");
    if (hl == 0 || hl >= 256)
    {
        return -1;
    }
    snprintf(host, 256, "%.*s", (int)hl, p);
    p += hl;
    *port = strcasecmp(scheme, "https") == 0 ? 443 : 80;
    if (*p == ':')
    {
        *port = atoi(p + 1);
        p += strcspn(p, "/?#");
    }
    *path = *p ? p : "/";
    return 0;
}

static int connect_to(const char *host, int port)
{
    struct addrinfo hints = {0}, *res = NULL;
    hints.ai_socktype = SOCK_STREAM;
    char ports[16];
    snprintf(ports, sizeof ports, "%d", port);
    if (getaddrinfo(host, ports, &hints, &res) != 0)
    {
        return -1;
    }
    int fd = -1;
    for (struct addrinfo *a = res; a && fd < 0; a = a->ai_next)
    {
        fd = socket(a->ai_family, a->ai_socktype | SOCK_CLOEXEC, a->ai_protocol);
        if (fd >= 0 && connect(fd, a->ai_addr, a->ai_addrlen) != 0)
        {
            close(fd);
            fd = -1;
        }
    }
    freeaddrinfo(res);
    if (fd >= 0)
    {
        struct timeval tv = {30, 0};
        setsockopt(fd, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    }
    return fd;
}

/* Sends an HTTP/1.0 GET and reads the head. Returns the state to end with, or PROCESSING with
   the socket in *fd, the body bytes already read in body/bodylen and the length in *total. */
static int http_open(instance *in, const char *host, int port, const char *path, const char *ua,
                     int *fd, char *body, size_t *bodylen, uint64_t *total)
{
    *fd = connect_to(host, port);
    if (*fd < 0)
    {
        return ST_ERR_NETWORK;
    }
    char *req = NULL;
    int n = asprintf(&req, "GET %s HTTP/1.0\r\nHost: %s:%d\r\nUser-Agent: %s\r\nConnection: close\r\n\r\n", path, host, port, ua ? ua : "");
    (void)in;
    if (n < 0 || send(*fd, req, (size_t)n, MSG_NOSIGNAL) != n)
    {
        free(req);
        return ST_ERR_NETWORK;
    }
    free(req);
    char head[16384];
    size_t hl = 0;
    char *end = NULL;
    while (end == NULL && hl < sizeof head - 1)
    {
        ssize_t r = recv(*fd, head + hl, sizeof head - 1 - hl, 0);
        if (r <= 0)
        {
            return r < 0 && (errno == EAGAIN || errno == EWOULDBLOCK) ? ST_ERR_TIMEOUT : ST_ERR_NETWORK;
        }
        hl += (size_t)r;
        head[hl] = '\0';
        end = strstr(head, "\r\n\r\n");
    }
    if (end == NULL)
    {
        return ST_ERR_OTHER;
    }
    int status = 0;
    sscanf(head, "HTTP/%*s %d", &status);
    if (status == 407)
    {
        return ST_ERR_PROXY;
    }
    if (status != 200)
    {
        return ST_ERR_OTHER;
    }
    *total = 0;
    for (char *h = head; h < end; h = strstr(h, "\r\n") + 2)
    {
        if (strncasecmp(h, "Content-Length:", 15) == 0)
        {
            *total = strtoull(h + 15, NULL, 10);
        }
    }
    *bodylen = hl - (size_t)(end + 4 - head);
    memcpy(body, end + 4, *bodylen);
    return ST_PROCESSING;
}

static int32_t download(instance *in, const char *ua)
{
    world w;
    world_load(&w);
    int internet = world_is_true(world_get(world_find(&w, "pc", NULL, NULL), "internet"), 1);
    world_rec *proxy = world_find(&w, "proxy", NULL, NULL);
    const char *puser = world_get(proxy, "user");
    const char *ppass = world_get(proxy, "password");
    int proxy_refuses = puser != NULL && (in->user == NULL || in->password == NULL || strcmp(in->user, puser) != 0 ||
                                          strcmp(in->password, ppass ? ppass : "") != 0);
    in->rate = world_get_long(world_find(&w, "network", NULL, NULL), "bytes_per_second", 0);
    world_free(&w);
    if (!internet)
    {
        return ST_ERR_NETWORK;
    }
    if (proxy_refuses)
    {
        /* The proxy answers 407 Proxy Authentication Required. */
        return ST_ERR_PROXY;
    }
    char scheme[16], host[256];
    int port;
    const char *path;
    if (parse_url(in->url, scheme, host, &port, &path) != 0)
    {
        return ST_ERR_OTHER;
    }
    FILE *src = NULL;
    int fd = -1;
    char body[16384];
    size_t bodylen = 0;
    uint64_t total = 0;
    int state;
    char *server = is_download_host(host) ? server_setting() : NULL;
    if (server != NULL && strncasecmp(server, "http://", 7) != 0)
    {
        char *rel = percent_decode(path);
        char *file = NULL;
        if (asprintf(&file, "%s/%s%s", server, host, rel) < 0)
        {
            file = NULL;
        }
        struct stat st;
        src = file && stat(file, &st) == 0 && S_ISREG(st.st_mode) ? fopen(file, "rb") : NULL;
        total = src ? (uint64_t)st.st_size : 0;
        state = src ? ST_PROCESSING : ST_ERR_OTHER; /* 404 */
        free(file);
        free(rel);
    }
    else if (server != NULL)
    {
        char shost[256];
        int sport;
        const char *spath;
        char sscheme[16];
        char *rel = NULL;
        if (parse_url(server, sscheme, shost, &sport, &spath) != 0 || asprintf(&rel, "/%s%s", host, path) < 0)
        {
            state = ST_ERR_OTHER;
        }
        else
        {
            state = http_open(in, shost, sport, rel, ua, &fd, body, &bodylen, &total);
        }
        free(rel);
    }
    else if (strcasecmp(scheme, "http") == 0)
    {
        state = http_open(in, host, port, path, ua, &fd, body, &bodylen, &total);
    }
    else
    {
        state = ST_ERR_NETWORK;
    }
    free(server);
    if (state != ST_PROCESSING)
    {
        if (fd >= 0)
        {
            close(fd);
        }
        return state;
    }
    char *out_path = win_path(in->output);
    FILE *out = out_path ? fopen(out_path, "wb") : NULL;
    if (out == NULL)
    {
        free(out_path);
        if (src)
        {
            fclose(src);
        }
        if (fd >= 0)
        {
            close(fd);
        }
        return ST_ERR_FILE;
    }
    uint64_t cur = 0;
    char buf[65536];
    struct timespec start;
    clock_gettime(CLOCK_MONOTONIC, &start);
    state = ST_COMPLETE;
    for (;;)
    {
        if (in->cancel)
        {
            state = ST_CANCELED;
            break;
        }
        size_t chunk = in->rate > 0 && (size_t)in->rate < sizeof buf ? (size_t)in->rate : sizeof buf;
        ssize_t r;
        if (bodylen > 0)
        {
            r = (ssize_t)bodylen;
            memcpy(buf, body, bodylen);
            bodylen = 0;
        }
        else if (src != NULL)
        {
            r = (ssize_t)fread(buf, 1, chunk, src);
        }
        else
        {
            r = recv(fd, buf, chunk, 0);
            if (r < 0)
            {
                state = errno == EAGAIN || errno == EWOULDBLOCK ? ST_ERR_TIMEOUT : ST_ERR_NETWORK;
                break;
            }
        }
        if (r == 0)
        {
            if (total != 0 && cur != total)
            {
                state = ST_ERR_NETWORK;
            }
            break;
        }
        if (fwrite(buf, 1, (size_t)r, out) != (size_t)r)
        {
            state = ST_ERR_FILE;
            break;
        }
        cur += (uint64_t)r;
        report(in, cur, total ? total : cur, ST_PROCESSING);
        if (in->rate > 0)
        {
            /* Keep to the line's speed: cur bytes take cur/rate seconds from the start. */
            struct timespec now;
            clock_gettime(CLOCK_MONOTONIC, &now);
            double due = (double)cur / (double)in->rate;
            double spent = (double)(now.tv_sec - start.tv_sec) + (double)(now.tv_nsec - start.tv_nsec) / 1e9;
            if (due > spent)
            {
                usleep((useconds_t)((due - spent) * 1e6));
            }
        }
    }
    if (fclose(out) != 0 && state == ST_COMPLETE)
    {
        state = ST_ERR_FILE;
    }
    if (state != ST_COMPLETE)
    {
        unlink(out_path);
    }
    free(out_path);
    if (src)
    {
        fclose(src);
    }
    if (fd >= 0)
    {
        close(fd);
    }
    return state;
}

static void run(instance *in, const char *ua)
{
    int32_t state = download(in, ua);
    struct stat st;
    char *out_path = win_path(in->output);
    uint64_t size = state == ST_COMPLETE && out_path && stat(out_path, &st) == 0 ? (uint64_t)st.st_size : 0;
    free(out_path);
    in->busy = 0;
    report(in, size, size, state);
}

typedef struct
{
    instance *in;
    char *ua;
} job;

static void *thread_main(void *arg)
{
    job *j = arg;
    run(j->in, j->ua);
    free(j->ua);
    free(j);
    return NULL;
}

EXPORT int32_t CNWHDL_StartDownload(void *handle, void *libCaller, const uint16_t *userAgent, const uint16_t *url,
                                    const uint16_t *outputPath, download_cb cb)
{
    instance *in = handle;
    if (in == NULL || url == NULL || outputPath == NULL || cb == NULL)
    {
        return CNWHDL_ERR_PARAM;
    }
    if (in->busy)
    {
        return CNWHDL_ERR_LOCKED;
    }
    join(in);
    free(in->url);
    free(in->output);
    in->url = w2u(url);
    in->output = w2u(outputPath);
    in->caller = libCaller;
    in->cb = cb;
    in->cancel = 0;
    in->busy = 1;
    char buf[32];
    long rate = strtol(world_setting("network", "bytes_per_second", buf, sizeof buf) ? buf : "0", NULL, 0);
    job *j = malloc(sizeof(job));
    if (j == NULL)
    {
        in->busy = 0;
        return CNWHDL_ERR_MEMORY;
    }
    j->in = in;
    j->ua = userAgent ? w2u(userAgent) : strdup("");
    if (rate > 0)
    {
        /* A slow line: the download goes on while the caller polls, and can be cancelled. */
        if (pthread_create(&in->thread, NULL, thread_main, j) != 0)
        {
            free(j->ua);
            free(j);
            in->busy = 0;
            return CNWHDL_ERR_MEMORY;
        }
        in->has_thread = 1;
        return CNWHDL_SUCCESS;
    }
    thread_main(j);
    return CNWHDL_SUCCESS;
}

EXPORT int32_t CNWHDL_CancelDownload(void *handle)
{
    instance *in = handle;
    if (in == NULL)
    {
        return CNWHDL_ERR_PARAM;
    }
    in->cancel = 1;
    return CNWHDL_SUCCESS;
}
