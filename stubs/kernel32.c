/*
 * Stand-in for the Windows kernel32.dll calls of the code: the library loader of Selnevel.EP.Setup.Net.Cnwiimm
 * (LoadLibraryEx/GetProcAddress/FreeLibrary over dlopen/dlsym, a "...\x64\name.dll" path
 * mapped to the stand-in libname.so), the OS check of Selnevel.IJ.ESetup.AppModel (VerSetConditionMask and
 * VerifyVersionInfo against the stand-in world's [os]: version = major.minor.build,
 * product_type = 1 workstation / 2 domain controller / 3 server, service_pack = major[.minor],
 * suite = mask) and AttachConsole of ESetup.
 */
#define _GNU_SOURCE
#include "world.h"

#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

/* The declarations may marshal the name as UTF-16 (CharSet.Unicode) or as 8-bit text: a name
   whose second byte is NUL (and first is not) is UTF-16. */
static char *any_text(const void *s)
{
    const unsigned char *b = s;
    if (b == NULL)
    {
        return NULL;
    }
    if (b[0] != 0 && b[1] == 0)
    {
        return w2u((const uint16_t *)s);
    }
    return strdup((const char *)s);
}

static void *try_open(const char *path)
{
    return path ? dlopen(path, RTLD_NOW | RTLD_LOCAL) : NULL;
}

static void *load(const char *winpath)
{
    if (winpath == NULL || *winpath == '\0')
    {
        return NULL;
    }
    char *path = win_path(winpath);
    void *h = NULL;
    FILE *f = fopen(path, "rb");
    if (f != NULL)
    {
        /* A real shared object at that path is loaded as it is. */
        char magic[4] = {0};
        size_t r = fread(magic, 1, 4, f);
        fclose(f);
        if (r == 4 && memcmp(magic, "\x7f" "ELF", 4) == 0)
        {
            h = try_open(path);
        }
    }
    if (h == NULL)
    {
        /* "dir/x64\cnwiimm6.dll" -> libcnwiimm6.so, then libcnwiimm.so: beside the path, in the
           library search path, then beside the stand-ins. */
        char *slash = strrchr(path, '/');
        char *dir = slash ? strndup(path, (size_t)(slash - path)) : strdup(".");
        char name[256];
        snprintf(name, sizeof name, "%s", slash ? slash + 1 : path);
        size_t n = strlen(name);
        if (n > 4 && strcasecmp(name + n - 4, ".dll") == 0)
        {
            name[n -= 4] = '\0';
        }
        for (size_t i = 0; i < n; i++)
        {
            name[i] = (char)tolower((unsigned char)name[i]);
        }
        char *self = lib_dir((const void *)load);
        for (int pass = 0; pass < 2 && h == NULL; pass++)
        {
            if (pass == 1)
            {
                if (n < 2 || name[n - 1] != '6')
                {
                    break;
                }
                name[--n] = '\0';
            }
            char *cand[3] = {NULL, NULL, NULL};
            if (asprintf(&cand[0], "%s/lib%s.so", dir, name) < 0) cand[0] = NULL;
            if (asprintf(&cand[1], "lib%s.so", name) < 0) cand[1] = NULL;
            if (self && asprintf(&cand[2], "%s/lib%s.so", self, name) < 0) cand[2] = NULL;
            for (int i = 0; i < 3; i++)
            {
                if (h == NULL)
                {
                    h = try_open(cand[i]);
                }
                free(cand[i]);
            }
        }
        free(self);
        free(dir);
    }
    free(path);
    return h;
}

EXPORT void *LoadLibraryExW(const uint16_t *path, void *file, uint32_t flags)
{
    (void)file;
    (void)flags;
    char *p = w2u(path);
    void *h = load(p);
    free(p);
    return h;
}

EXPORT void *GetProcAddress(void *module, const void *name)
{
    if (module == NULL || name == NULL)
    {
        return NULL;
    }
    char *n = any_text(name);
    void *f = dlsym(module, n);
    free(n);
    return f;
}

EXPORT int32_t FreeLibrary(void *module)
{
    return module != NULL && dlclose(module) == 0;
}

/* OSVERSIONINFOEXW: 284 bytes. */
typedef struct
{
    uint32_t dwOSVersionInfoSize;
    uint32_t dwMajorVersion;
    uint32_t dwMinorVersion;
    uint32_t dwBuildNumber;
    uint32_t dwPlatformId;
    uint16_t szCSDVersion[128];
    uint16_t wServicePackMajor;
    uint16_t wServicePackMinor;
    uint16_t wSuiteMask;
    uint8_t wProductType;
    uint8_t wReserved;
} OSVERSIONINFOEXW;

_Static_assert(sizeof(OSVERSIONINFOEXW) == 284, "OSVERSIONINFOEXW layout");

#define VER_MINORVERSION 0x1
#define VER_MAJORVERSION 0x2
#define VER_BUILDNUMBER 0x4
#define VER_PLATFORMID 0x8
#define VER_SERVICEPACKMINOR 0x10
#define VER_SERVICEPACKMAJOR 0x20
#define VER_SUITENAME 0x40
#define VER_PRODUCT_TYPE 0x80

EXPORT uint64_t VerSetConditionMask(uint64_t mask, uint32_t typeBits, uint8_t condition)
{
    for (int i = 0; i < 8; i++)
    {
        if (typeBits & (1u << i))
        {
            mask &= ~(7ULL << (i * 3));
            mask |= (uint64_t)(condition & 7) << (i * 3);
        }
    }
    return mask;
}

static int holds(long long a, long long b, int cond)
{
    switch (cond)
    {
    case 1: return a == b;
    case 2: return a > b;
    case 3: return a >= b;
    case 4: return a < b;
    case 5: return a <= b;
    default: return 0;
    }
}

static int cond_of(uint64_t mask, uint32_t bit)
{
    int i = __builtin_ctz(bit);
    return (int)(mask >> (i * 3) & 7);
}

static int32_t verify(const OSVERSIONINFOEXW *want, uint32_t typeMask, uint64_t condMask)
{
    if (want == NULL || typeMask == 0)
    {
        return 0;
    }
    char version[64] = "10.0.19045", ptype[16] = "1", sp[32] = "0", suite[32] = "0";
    world_setting("os", "version", version, sizeof version);
    world_setting("os", "product_type", ptype, sizeof ptype);
    world_setting("os", "service_pack", sp, sizeof sp);
    world_setting("os", "suite", suite, sizeof suite);
    unsigned major = 0, minor = 0, build = 0, spmaj = 0, spmin = 0;
    sscanf(version, "%u.%u.%u", &major, &minor, &build);
    sscanf(sp, "%u.%u", &spmaj, &spmin);
    long long have[8] = {minor, major, build, 2, spmin, spmaj, strtol(suite, NULL, 0), strtol(ptype, NULL, 0)};
    long long asked[8] = {want->dwMinorVersion, want->dwMajorVersion, want->dwBuildNumber, want->dwPlatformId,
                          want->wServicePackMinor, want->wServicePackMajor, want->wSuiteMask, want->wProductType};
    /* Major, minor and the service pack compare as one version, with the condition of the most
       significant part asked for. */
    static const uint32_t order[] = {VER_MAJORVERSION, VER_MINORVERSION, VER_SERVICEPACKMAJOR, VER_SERVICEPACKMINOR};
    int cond = 0, cmp = 0;
    for (int i = 0; i < 4; i++)
    {
        if (typeMask & order[i])
        {
            int k = __builtin_ctz(order[i]);
            if (cond == 0)
            {
                cond = cond_of(condMask, order[i]);
            }
            if (cmp == 0 && have[k] != asked[k])
            {
                cmp = have[k] > asked[k] ? 1 : -1;
            }
        }
    }
    if (cond != 0 && !holds(cmp, 0, cond))
    {
        return 0;
    }
    static const uint32_t single[] = {VER_BUILDNUMBER, VER_PLATFORMID, VER_PRODUCT_TYPE};
    for (int i = 0; i < 3; i++)
    {
        int k = __builtin_ctz(single[i]);
        if ((typeMask & single[i]) && !holds(have[k], asked[k], cond_of(condMask, single[i])))
        {
            return 0;
        }
    }
    if (typeMask & VER_SUITENAME)
    {
        int c = cond_of(condMask, VER_SUITENAME);
        long long h = have[6], a = asked[6];
        if (c == 6 ? (h & a) != a : c == 7 ? (h & a) == 0 : !holds(h, a, c))
        {
            return 0;
        }
    }
    return 1;
}

EXPORT int32_t VerifyVersionInfo(OSVERSIONINFOEXW *info, uint32_t typeMask, uint64_t condMask)
{
    return verify(info, typeMask, condMask);
}

/* The process already writes to the terminal it was started from. */
EXPORT int32_t AttachConsole(int32_t processId)
{
    (void)processId;
    return 1;
}
