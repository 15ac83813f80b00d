/*
 * Stand-in for the maker's SNMP client library x86\cnwidcs.dll / x64\cnwidcs6.dll (Selnevel.IJ.Setup.Net.Cnwidcs,
 * CnwidcsWrapper's NativeMethods), built from its P/Invoke declarations and callers. A packet
 * holds the version, community, command and OIDs of a request, or the variable bindings of an
 * answer. Comm sends a request from the PC's address to the printer of the stand-in world
 * (world.h, devices.h) answering at the address on the PC's network, which answers its community
 * ([printer] community, any without) from its MIB: the [printer] snmp = "<oid> <value>" lines,
 * a value of digits an INTEGER, any other (or one in double quotes) an OCTET STRING. GetNext
 * (0xA1) answers the first OID after the one asked, Get (0xA0) the OID itself; past the end of
 * the MIB, or for an OID it lacks, the printer answers noSuchName (SNMPv1) and Comm fails.
 */
#define _GNU_SOURCE
#include "devices.h"

#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* CNWIDCS_ERROR_CODE (Selnevel.IJ.Setup.Core) names only Ok = 0; the failures are negative. */
#define CNWIDCS_OK 0
#define CNWIDCS_ERR_PARAM (-1)
#define CNWIDCS_ERR_TIMEOUT (-2)
#define CNWIDCS_ERR_NO_SUCH_NAME (-3)
#define CNWIDCS_ERR_MEMORY (-4)

#define SNMP_GET 0xA0
#define SNMP_GETNEXT 0xA1
#define SYNTAX_INTEGER 2
#define SYNTAX_OCTET_STRING 4
#define MAX_OIDS 32
#define MAX_SUBIDS 128

/* CnwidcsMethods.TagSnmpOctets and TagSnmpOidValue (sequential, x64): 16 and 32 bytes. */
typedef struct
{
    uint8_t *Ptr;
    uint32_t Len;
} TagSnmpOctets;

typedef struct
{
    char *OidStr;
    int32_t Syntax;
    TagSnmpOctets Value;
} TagSnmpOidValue;

_Static_assert(sizeof(TagSnmpOctets) == 16, "TagSnmpOctets layout");
_Static_assert(sizeof(TagSnmpOidValue) == 32, "TagSnmpOidValue layout");

typedef struct
{
    char *oid;
    int syntax;
    uint8_t *value;
    uint32_t len;
} Binding;

typedef struct
{
    int version;
    char *community;
    int command;
    Binding bindings[MAX_OIDS];
    int count;
} Packet;

typedef struct
{
    char *printer_ip;
    char *host_ip;
    uint32_t nic;
} Comm;

/* "1.3.6.1" -> {1, 3, 6, 1}; -1 when it isn't a dotted OID. */
static int parse_oid(const char *s, unsigned long *out, int max)
{
    int n = 0;
    const char *p = s;
    if (p != NULL && *p == '.')
    {
        p++;
    }
    while (p != NULL && *p && n < max)
    {
        if (!isdigit((unsigned char)*p))
        {
            return -1;
        }
        char *end = NULL;
        out[n++] = strtoul(p, &end, 10);
        p = end;
        if (*p == '.')
        {
            p++;
            if (*p == '\0')
            {
                return -1;
            }
        }
        else if (*p != '\0')
        {
            return -1;
        }
    }
    return n > 0 ? n : -1;
}

static int compare_oid(const unsigned long *a, int na, const unsigned long *b, int nb)
{
    for (int i = 0; i < na && i < nb; i++)
    {
        if (a[i] != b[i])
        {
            return a[i] < b[i] ? -1 : 1;
        }
    }
    return na == nb ? 0 : na < nb ? -1 : 1;
}

static void clear_bindings(Packet *p)
{
    for (int i = 0; i < p->count; i++)
    {
        free(p->bindings[i].oid);
        free(p->bindings[i].value);
    }
    p->count = 0;
}

EXPORT void *CNWIDCS_CreatePacket(int32_t version)
{
    /* SNMPv1 (0) and v2c (1). */
    if (version < 0 || version > 1)
    {
        return NULL;
    }
    Packet *p = calloc(1, sizeof *p);
    if (p != NULL)
    {
        p->version = version;
    }
    return p;
}

EXPORT void CNWIDCS_DestroyPacket(void *packet)
{
    Packet *p = packet;
    if (p != NULL)
    {
        clear_bindings(p);
        free(p->community);
        free(p);
    }
}

EXPORT int32_t CNWIDCS_SetCommunityName(void *packet, const char *community)
{
    Packet *p = packet;
    if (p == NULL || community == NULL)
    {
        return CNWIDCS_ERR_PARAM;
    }
    free(p->community);
    p->community = strdup(community);
    return CNWIDCS_OK;
}

EXPORT int32_t CNWIDCS_SetCommand(void *packet, int32_t command)
{
    Packet *p = packet;
    if (p == NULL || (command != SNMP_GET && command != SNMP_GETNEXT))
    {
        return CNWIDCS_ERR_PARAM;
    }
    p->command = command;
    return CNWIDCS_OK;
}

EXPORT int32_t CNWIDCS_AddOid(void *packet, const char *oid)
{
    Packet *p = packet;
    unsigned long sub[MAX_SUBIDS];
    if (p == NULL || oid == NULL || parse_oid(oid, sub, MAX_SUBIDS) < 0 || p->count >= MAX_OIDS)
    {
        return CNWIDCS_ERR_PARAM;
    }
    Binding *b = &p->bindings[p->count++];
    memset(b, 0, sizeof *b);
    b->oid = strdup(oid[0] == '.' ? oid + 1 : oid);
    return CNWIDCS_OK;
}

EXPORT void *CNWIDCS_CreateCommInstance(const char *printerIP, const char *hostIP, uint32_t hostNicIndex)
{
    if (printerIP == NULL || *printerIP == '\0')
    {
        return NULL;
    }
    Comm *c = calloc(1, sizeof *c);
    if (c != NULL)
    {
        c->printer_ip = strdup(printerIP);
        c->host_ip = strdup(hostIP ? hostIP : "");
        c->nic = hostNicIndex;
    }
    return c;
}

EXPORT void CNWIDCS_DestroyCommInstance(void *comm)
{
    Comm *c = comm;
    if (c != NULL)
    {
        free(c->printer_ip);
        free(c->host_ip);
        free(c);
    }
}

/* An INTEGER as BER content: big-endian two's complement, fewest bytes. */
static uint32_t int_octets(long v, uint8_t out[8])
{
    uint8_t all[8];
    for (int i = 0; i < 8; i++)
    {
        all[7 - i] = (uint8_t)((unsigned long)v >> (8 * i));
    }
    int start = 0;
    while (start < 7 && ((all[start] == 0x00 && !(all[start + 1] & 0x80)) || (all[start] == 0xFF && (all[start + 1] & 0x80))))
    {
        start++;
    }
    memcpy(out, all + start, (size_t)(8 - start));
    return (uint32_t)(8 - start);
}

/* The printer's answer for one binding: the entry of its MIB the command names. */
static int answer(const world_rec *printer, int command, Binding *b)
{
    unsigned long want[MAX_SUBIDS], have[MAX_SUBIDS], best[MAX_SUBIDS];
    int nw = parse_oid(b->oid, want, MAX_SUBIDS), nbest = 0;
    const char *best_line = NULL;
    for (int i = 0; world_get_nth(printer, "snmp", i); i++)
    {
        const char *line = world_get_nth(printer, "snmp", i);
        char oid[512];
        size_t n = strcspn(line, " \t");
        snprintf(oid, sizeof oid, "%.*s", (int)n, line);
        int nh = parse_oid(oid, have, MAX_SUBIDS);
        if (nh < 0)
        {
            continue;
        }
        int c = compare_oid(have, nh, want, nw);
        int fits = command == SNMP_GET ? c == 0 : c > 0 && (best_line == NULL || compare_oid(have, nh, best, nbest) < 0);
        if (fits)
        {
            best_line = line;
            memcpy(best, have, sizeof(unsigned long) * (size_t)nh);
            nbest = nh;
        }
    }
    if (best_line == NULL)
    {
        return CNWIDCS_ERR_NO_SUCH_NAME;
    }
    size_t n = strcspn(best_line, " \t");
    const char *value = best_line + n;
    while (*value == ' ' || *value == '\t')
    {
        value++;
    }
    free(b->oid);
    b->oid = strndup(best_line, n);
    free(b->value);
    size_t len = strlen(value);
    int digits = len > 0;
    for (size_t i = (value[0] == '-' ? 1 : 0); i < len; i++)
    {
        digits = digits && isdigit((unsigned char)value[i]);
    }
    if (digits && !(len == 1 && value[0] == '-'))
    {
        uint8_t oct[8];
        b->syntax = SYNTAX_INTEGER;
        b->len = int_octets(strtol(value, NULL, 10), oct);
        b->value = malloc(b->len);
        if (b->value != NULL)
        {
            memcpy(b->value, oct, b->len);
        }
    }
    else
    {
        if (len >= 2 && value[0] == '"' && value[len - 1] == '"')
        {
            value++;
            len -= 2;
        }
        b->syntax = SYNTAX_OCTET_STRING;
        b->len = (uint32_t)len;
        b->value = malloc(len + 1);
        if (b->value != NULL)
        {
            memcpy(b->value, value, len);
            b->value[len] = '\0';
        }
    }
    return b->oid != NULL && b->value != NULL ? CNWIDCS_OK : CNWIDCS_ERR_MEMORY;
}

/* The PC sends from hostIP, an address of its adapter with that index (when the world has
   adapters), to the printer at the comm's address. */
static int host_ok(world *w, const Comm *c)
{
    if (world_next(w, "adapter", NULL) == NULL)
    {
        return 1;
    }
    world_rec *a = dev_adapter(w, c->nic);
    char ip[64];
    if (a == NULL || !dev_adapter_on(a, NULL))
    {
        return 0;
    }
    const char *v4 = dev_adapter_ipv4(w, a, ip, sizeof ip);
    const char *v6 = world_get(a, "ipv6");
    return (v4 != NULL && strcmp(v4, c->host_ip) == 0) || (v6 != NULL && strcasecmp(v6, c->host_ip) == 0);
}

EXPORT int32_t CNWIDCS_Comm(void *comm, void *sendPacket, void *recvPacket)
{
    Comm *c = comm;
    Packet *send = sendPacket, *recv = recvPacket;
    if (c == NULL || send == NULL || recv == NULL || send->count == 0 || send->command == 0)
    {
        return CNWIDCS_ERR_PARAM;
    }
    world w;
    world_load(&w);
    world_rec *p = host_ok(&w, c) ? dev_printer_at(&w, c->printer_ip, strchr(c->printer_ip, ':') != NULL) : NULL;
    int32_t rc = CNWIDCS_OK;
    /* A printer that isn't there, or that doesn't know the community, never answers. */
    if (p == NULL || !dev_community_ok(p, send->community))
    {
        rc = CNWIDCS_ERR_TIMEOUT;
    }
    clear_bindings(recv);
    recv->version = send->version;
    free(recv->community);
    recv->community = send->community ? strdup(send->community) : NULL;
    recv->command = 0xA2;
    for (int i = 0; rc == CNWIDCS_OK && i < send->count; i++)
    {
        Binding *b = &recv->bindings[recv->count++];
        memset(b, 0, sizeof *b);
        b->oid = strdup(send->bindings[i].oid);
        rc = b->oid ? answer(p, send->command, b) : CNWIDCS_ERR_MEMORY;
    }
    if (rc != CNWIDCS_OK)
    {
        clear_bindings(recv);
    }
    world_free(&w);
    return rc;
}

EXPORT int32_t CNWIDCS_GetOid(void *packet, int32_t index, TagSnmpOidValue *out)
{
    Packet *p = packet;
    if (out == NULL)
    {
        return CNWIDCS_ERR_PARAM;
    }
    memset(out, 0, sizeof *out);
    if (p == NULL || index < 0 || index >= p->count)
    {
        return CNWIDCS_ERR_PARAM;
    }
    Binding *b = &p->bindings[index];
    out->OidStr = b->oid;
    out->Syntax = b->syntax;
    out->Value.Ptr = b->value;
    out->Value.Len = b->len;
    return CNWIDCS_OK;
}

EXPORT int32_t CNWIDCS_OctetsToInt(void *context, const TagSnmpOctets *octets, int32_t *value)
{
    (void)context;
    if (octets == NULL || value == NULL || octets->Ptr == NULL || octets->Len == 0 || octets->Len > 4)
    {
        return CNWIDCS_ERR_PARAM;
    }
    int32_t v = (octets->Ptr[0] & 0x80) ? -1 : 0;
    for (uint32_t i = 0; i < octets->Len; i++)
    {
        v = (int32_t)(((uint32_t)v << 8) | octets->Ptr[i]);
    }
    *value = v;
    return CNWIDCS_OK;
}
