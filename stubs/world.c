/*
 * Shared part of the native stand-ins: reads and writes the stand-in world (see world.h), and
 * holds the string, path and file helpers every stand-in needs.
 */
#define _GNU_SOURCE
#include "world.h"

#include <ctype.h>
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <unistd.h>

static __thread char world_dir_buf[4096];

const char *world_dir(void)
{
    const char *d = getenv("ESETUP_WORLD");
    if (d == NULL || *d == '\0')
    {
        const char *tmp = getenv("TMPDIR");
        snprintf(world_dir_buf, sizeof world_dir_buf, "%s/esetup-world", tmp && *tmp ? tmp : "/tmp");
    }
    else
    {
        snprintf(world_dir_buf, sizeof world_dir_buf, "%s", d);
    }
    mkdirs(world_dir_buf);
    return world_dir_buf;
}

char *world_path(const char *rel)
{
    char *p = NULL;
    if (asprintf(&p, "%s/%s", world_dir(), rel) < 0)
    {
        return NULL;
    }
    return p;
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
    {
        s++;
    }
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
    {
        *--e = '\0';
    }
    return s;
}

world_rec *world_add(world *w, const char *kind)
{
    world_rec *n = realloc(w->rec, sizeof(world_rec) * (size_t)(w->nrec + 1));
    if (n == NULL)
    {
        return NULL;
    }
    w->rec = n;
    world_rec *r = &w->rec[w->nrec++];
    r->kind = strdup(kind);
    r->kv = NULL;
    r->nkv = 0;
    return r;
}

void world_add_kv(world_rec *r, const char *key, const char *value)
{
    world_kv *n = realloc(r->kv, sizeof(world_kv) * (size_t)(r->nkv + 1));
    if (n == NULL)
    {
        return;
    }
    r->kv = n;
    r->kv[r->nkv].key = strdup(key);
    r->kv[r->nkv].value = strdup(value ? value : "");
    r->nkv++;
}

void world_set(world_rec *r, const char *key, const char *value)
{
    for (int i = 0; i < r->nkv; i++)
    {
        if (strcasecmp(r->kv[i].key, key) == 0)
        {
            free(r->kv[i].value);
            r->kv[i].value = strdup(value ? value : "");
            return;
        }
    }
    world_add_kv(r, key, value);
}

int world_load(world *w)
{
    w->rec = NULL;
    w->nrec = 0;
    char *path = world_path("world.txt");
    size_t len = 0;
    char *text = path ? read_file(path, &len) : NULL;
    free(path);
    if (text == NULL)
    {
        return 0;
    }
    world_rec *cur = NULL;
    char *save = NULL;
    for (char *line = strtok_r(text, "\n", &save); line != NULL; line = strtok_r(NULL, "\n", &save))
    {
        char *t = trim(line);
        if (*t == '\0' || *t == '#')
        {
            continue;
        }
        if (*t == '[')
        {
            char *e = strchr(t, ']');
            if (e != NULL)
            {
                *e = '\0';
                cur = world_add(w, trim(t + 1));
            }
            continue;
        }
        char *eq = strchr(t, '=');
        if (eq == NULL || cur == NULL)
        {
            continue;
        }
        *eq = '\0';
        world_add_kv(cur, trim(t), trim(eq + 1));
    }
    free(text);
    return 0;
}

void world_free(world *w)
{
    for (int i = 0; i < w->nrec; i++)
    {
        for (int j = 0; j < w->rec[i].nkv; j++)
        {
            free(w->rec[i].kv[j].key);
            free(w->rec[i].kv[j].value);
        }
        free(w->rec[i].kv);
        free(w->rec[i].kind);
    }
    free(w->rec);
    w->rec = NULL;
    w->nrec = 0;
}

int world_save(const world *w)
{
    size_t cap = 4096, len = 0;
    char *out = malloc(cap);
    if (out == NULL)
    {
        return -1;
    }
    for (int i = 0; i < w->nrec; i++)
    {
        const world_rec *r = &w->rec[i];
        size_t need = strlen(r->kind) + 4;
        for (int j = 0; j < r->nkv; j++)
        {
            need += strlen(r->kv[j].key) + strlen(r->kv[j].value) + 5;
        }
        if (len + need + 1 > cap)
        {
            cap = (len + need + 1) * 2;
            char *n = realloc(out, cap);
            if (n == NULL)
            {
                free(out);
                return -1;
            }
            out = n;
        }
        len += (size_t)sprintf(out + len, "%s[%s]\n", i ? "\n" : "", r->kind);
        for (int j = 0; j < r->nkv; j++)
        {
            len += (size_t)sprintf(out + len, "%s = %s\n", r->kv[j].key, r->kv[j].value);
        }
    }
    char *path = world_path("world.txt");
    int rc = path ? write_file_atomic(path, out, len) : -1;
    free(path);
    free(out);
    return rc;
}

int world_lock(void)
{
    char *path = world_path(".lock");
    int fd = path ? open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0644) : -1;
    free(path);
    if (fd >= 0)
    {
        flock(fd, LOCK_EX);
    }
    return fd;
}

void world_unlock(int fd)
{
    if (fd >= 0)
    {
        flock(fd, LOCK_UN);
        close(fd);
    }
}

world_rec *world_next(world *w, const char *kind, world_rec *after)
{
    int i = after ? (int)(after - w->rec) + 1 : 0;
    for (; i < w->nrec; i++)
    {
        if (strcasecmp(w->rec[i].kind, kind) == 0)
        {
            return &w->rec[i];
        }
    }
    return NULL;
}

world_rec *world_find(world *w, const char *kind, const char *key, const char *value)
{
    for (world_rec *r = world_next(w, kind, NULL); r != NULL; r = world_next(w, kind, r))
    {
        if (key == NULL)
        {
            return r;
        }
        for (int i = 0; i < r->nkv; i++)
        {
            if (strcasecmp(r->kv[i].key, key) == 0 && value != NULL && strcasecmp(r->kv[i].value, value) == 0)
            {
                return r;
            }
        }
    }
    return NULL;
}

const char *world_get_nth(const world_rec *r, const char *key, int n)
{
    if (r == NULL)
    {
        return NULL;
    }
    for (int i = 0; i < r->nkv; i++)
    {
        if (strcasecmp(r->kv[i].key, key) == 0 && n-- == 0)
        {
            return r->kv[i].value;
        }
    }
    return NULL;
}

const char *world_get(const world_rec *r, const char *key)
{
    return world_get_nth(r, key, 0);
}

long world_get_long(const world_rec *r, const char *key, long def)
{
    const char *v = world_get(r, key);
    if (v == NULL || *v == '\0')
    {
        return def;
    }
    return strtol(v, NULL, 0);
}

int world_is_true(const char *v, int def)
{
    if (v == NULL || *v == '\0')
    {
        return def;
    }
    return strcmp(v, "1") == 0 || strcasecmp(v, "yes") == 0 || strcasecmp(v, "true") == 0 || strcasecmp(v, "on") == 0;
}

const char *world_setting(const char *kind, const char *key, char *buf, size_t n)
{
    world w;
    world_load(&w);
    const char *v = world_get(world_find(&w, kind, NULL, NULL), key);
    const char *res = NULL;
    if (v != NULL && n > 0)
    {
        snprintf(buf, n, "%s", v);
        res = buf;
    }
    world_free(&w);
    return res;
}

char *queue_dir(const char *queue_name)
{
    char *name = strdup(queue_name ? queue_name : "");
    if (name == NULL)
    {
        return NULL;
    }
    for (char *c = name; *c; c++)
    {
        if (*c == '/' || *c == '\\')
        {
            *c = '_';
        }
    }
    char *rel = NULL;
    char *res = NULL;
    if (asprintf(&rel, "queues/%s", name) >= 0)
    {
        res = world_path(rel);
    }
    free(rel);
    free(name);
    return res;
}

size_t wlen(const uint16_t *w)
{
    size_t n = 0;
    while (w && w[n])
    {
        n++;
    }
    return n;
}

char *w2u_n(const uint16_t *w, size_t n)
{
    if (w == NULL)
    {
        return NULL;
    }
    char *out = malloc(n * 3 + 1);
    if (out == NULL)
    {
        return NULL;
    }
    size_t o = 0;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (w[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80)
        {
            out[o++] = (char)c;
        }
        else if (c < 0x800)
        {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            /* four bytes: the buffer (3 per unit) holds them, as a pair took two units */
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = '\0';
    return out;
}

char *w2u(const uint16_t *w)
{
    return w ? w2u_n(w, wlen(w)) : NULL;
}

uint16_t *u2w(const char *s, size_t *out_len)
{
    if (s == NULL)
    {
        return NULL;
    }
    size_t cap = strlen(s) + 1;
    uint16_t *out = malloc(cap * sizeof(uint16_t));
    if (out == NULL)
    {
        return NULL;
    }
    size_t n = u2w_buf(s, out, cap);
    if (out_len)
    {
        *out_len = n;
    }
    return out;
}

size_t u2w_buf(const char *s, uint16_t *out, size_t cap)
{
    size_t o = 0;
    if (cap == 0)
    {
        return 0;
    }
    const unsigned char *p = (const unsigned char *)(s ? s : "");
    while (*p && o + 1 < cap)
    {
        uint32_t c = *p++;
        int extra = 0;
        if (c >= 0xF0)
        {
            c &= 0x07;
            extra = 3;
        }
        else if (c >= 0xE0)
        {
            c &= 0x0F;
            extra = 2;
        }
        else if (c >= 0xC0)
        {
            c &= 0x1F;
            extra = 1;
        }
        while (extra-- > 0 && (*p & 0xC0) == 0x80)
        {
            c = (c << 6) | (*p++ & 0x3F);
        }
        if (c >= 0x10000)
        {
            if (o + 2 >= cap)
            {
                break;
            }
            c -= 0x10000;
            out[o++] = (uint16_t)(0xD800 + (c >> 10));
            out[o++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        }
        else
        {
            out[o++] = (uint16_t)c;
        }
    }
    out[o] = 0;
    return o;
}

char *win_path(const char *p)
{
    if (p == NULL)
    {
        return NULL;
    }
    char out[8192];
    size_t o = 0;
    const char *c = p;
    if (*c == '\\' || *c == '/')
    {
        out[o++] = '/';
        c++;
    }
    out[o] = '\0';
    /* Resolve each existing component case-insensitively, as MONO_IOMAP=all does. */
    int resolving = 1;
    while (*c)
    {
        size_t n = strcspn(c, "\\/");
        char comp[1024];
        snprintf(comp, sizeof comp, "%.*s", (int)n, c);
        c += n;
        int more = *c != '\0';
        if (more)
        {
            c++;
        }
        if (n == 0)
        {
            continue;
        }
        if (resolving)
        {
            char probe[8192 + 1024];
            struct stat st;
            snprintf(probe, sizeof probe, "%s%s", out, comp);
            if (stat(probe, &st) != 0)
            {
                resolving = 0;
                DIR *d = opendir(o ? out : ".");
                struct dirent *de;
                while (d != NULL && (de = readdir(d)) != NULL)
                {
                    if (strcasecmp(de->d_name, comp) == 0)
                    {
                        snprintf(comp, sizeof comp, "%s", de->d_name);
                        resolving = 1;
                        break;
                    }
                }
                if (d != NULL)
                {
                    closedir(d);
                }
            }
        }
        o += (size_t)snprintf(out + o, sizeof out - o, "%s%s", comp, more ? "/" : "");
        if (o >= sizeof out)
        {
            o = sizeof out - 1;
        }
    }
    return strdup(out);
}

int mkdirs(const char *dir)
{
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%s", dir);
    for (char *p = tmp + 1; *p; p++)
    {
        if (*p == '/')
        {
            *p = '\0';
            mkdir(tmp, 0755);
            *p = '/';
        }
    }
    if (mkdir(tmp, 0755) != 0 && errno != EEXIST)
    {
        return -1;
    }
    return 0;
}

char *read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    if (f == NULL)
    {
        return NULL;
    }
    size_t cap = 4096, n = 0;
    char *buf = malloc(cap + 1);
    size_t r;
    while (buf != NULL && (r = fread(buf + n, 1, cap - n, f)) > 0)
    {
        n += r;
        if (n == cap)
        {
            cap *= 2;
            char *g = realloc(buf, cap + 1);
            if (g == NULL)
            {
                free(buf);
                buf = NULL;
            }
            buf = g;
        }
    }
    fclose(f);
    if (buf == NULL)
    {
        return NULL;
    }
    buf[n] = '\0';
    if (len)
    {
        *len = n;
    }
    return buf;
}

int write_file_atomic(const char *path, const void *data, size_t len)
{
    char *tmp = NULL;
    if (asprintf(&tmp, "%s.%d.tmp", path, (int)getpid()) < 0)
    {
        return -1;
    }
    FILE *f = fopen(tmp, "wb");
    if (f == NULL)
    {
        free(tmp);
        return -1;
    }
    int ok = fwrite(data, 1, len, f) == len;
    ok = (fclose(f) == 0) && ok;
    if (!ok || rename(tmp, path) != 0)
    {
        unlink(tmp);
        free(tmp);
        return -1;
    }
    free(tmp);
    return 0;
}

int append_line(const char *path, const char *line)
{
    int fd = open(path, O_WRONLY | O_CREAT | O_APPEND | O_CLOEXEC, 0644);
    if (fd < 0)
    {
        return -1;
    }
    size_t n = strlen(line);
    char *buf = malloc(n + 1);
    if (buf == NULL)
    {
        close(fd);
        return -1;
    }
    memcpy(buf, line, n);
    buf[n] = '\n';
    /* One write, so lines from several processes don't interleave. */
    ssize_t w = write(fd, buf, n + 1);
    free(buf);
    close(fd);
    return w == (ssize_t)(n + 1) ? 0 : -1;
}

char *lib_dir(const void *addr)
{
    Dl_info info;
    if (dladdr(addr, &info) == 0 || info.dli_fname == NULL)
    {
        return NULL;
    }
    char *p = realpath(info.dli_fname, NULL);
    if (p == NULL)
    {
        p = strdup(info.dli_fname);
    }
    char *slash = p ? strrchr(p, '/') : NULL;
    if (slash != NULL)
    {
        *slash = '\0';
    }
    return p;
}
