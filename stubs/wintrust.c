/*
 * Stand-in for the Windows signature check the code makes (Selnevel.IJ.ESetup.AppModel ESetupFileCertCheckHandler):
 * wintrust.dll (WinVerifyTrust, WTHelperProvDataFromStateData, WTHelperGetProvSignerFromChain,
 * WTHelperGetProvCertFromChain) and crypt32.dll (CertGetNameStringW). A file is signed, and its
 * signer's name is given, when the stand-in world's catalogue lists the SHA-256 of its content:
 *   [signature]
 *   sha256 = <64 hex digits>
 *   signer = Selnevel Inc.
 * Any other file carries no signature.
 */
#define _GNU_SOURCE
#include "world.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define EXPORT __attribute__((visibility("default")))

#define TRUST_E_NOSIGNATURE 0x800B0100u
#define TRUST_E_PROVIDER_UNKNOWN 0x800B0001u
#define TRUST_E_SUBJECT_FORM_UNKNOWN 0x800B0003u
#define CRYPT_E_FILE_ERROR 0x80092003u

typedef struct
{
    uint32_t cbStruct;
    const uint16_t *pcwszFilePath;
    void *hFile;
    void *pgKnownSubject;
} WINTRUST_FILE_INFO;

typedef struct
{
    uint32_t cbStruct;
    void *pPolicyCallbackData;
    void *pSIPClientData;
    uint32_t dwUIChoice;
    uint32_t fdwRevocationChecks;
    uint32_t dwUnionChoice;
    WINTRUST_FILE_INFO *pFile;
    uint32_t dwStateAction;
    void *hWVTStateData;
    void *pwszURLReference;
    uint32_t dwProvFlags;
    uint32_t dwUIContext;
    void *pSignatureSettings;
} WINTRUST_DATA;

typedef struct
{
    uint32_t cbStruct;
    void *pCert;
    int32_t fCommercial;
    int32_t fTrustedRoot;
} CRYPT_PROVIDER_CERT;

_Static_assert(sizeof(WINTRUST_DATA) == 88, "WINTRUST_DATA layout");
_Static_assert(sizeof(WINTRUST_FILE_INFO) == 32, "WINTRUST_FILE_INFO layout");
_Static_assert(sizeof(CRYPT_PROVIDER_CERT) == 24, "CRYPT_PROVIDER_CERT layout");

/* The verification state: it stands for the provider data, its one signer and the signer's
   certificate, whose context holds the signer's name. */
typedef struct
{
    uint32_t magic;
    int has_signer;
    char signer_name[512];
    CRYPT_PROVIDER_CERT cert;
    uint32_t cert_context_magic;
} trust_state;

#define STATE_MAGIC 0x57545354u
#define CERT_MAGIC 0x43455254u

/* ---- SHA-256 (FIPS 180-4) */
static const uint32_t K[64] = {
    0x428a2f98, 0x71374491, 0xb5c0fbcf, 0xe9b5dba5, 0x3956c25b, 0x59f111f1, 0x923f82a4, 0xab1c5ed5,
    0xd807aa98, 0x12835b01, 0x243185be, 0x550c7dc3, 0x72be5d74, 0x80deb1fe, 0x9bdc06a7, 0xc19bf174,
    0xe49b69c1, 0xefbe4786, 0x0fc19dc6, 0x240ca1cc, 0x2de92c6f, 0x4a7484aa, 0x5cb0a9dc, 0x76f988da,
    0x983e5152, 0xa831c66d, 0xb00327c8, 0xbf597fc7, 0xc6e00bf3, 0xd5a79147, 0x06ca6351, 0x14292967,
    0x27b70a85, 0x2e1b2138, 0x4d2c6dfc, 0x53380d13, 0x650a7354, 0x766a0abb, 0x81c2c92e, 0x92722c85,
    0xa2bfe8a1, 0xa81a664b, 0xc24b8b70, 0xc76c51a3, 0xd192e819, 0xd6990624, 0xf40e3585, 0x106aa070,
    0x19a4c116, 0x1e376c08, 0x2748774c, 0x34b0bcb5, 0x391c0cb3, 0x4ed8aa4a, 0x5b9cca4f, 0x682e6ff3,
    0x748f82ee, 0x78a5636f, 0x84c87814, 0x8cc70208, 0x90befffa, 0xa4506ceb, 0xbef9a3f7, 0xc67178f2};

#define ROR(x, n) (((x) >> (n)) | ((x) << (32 - (n))))

static void sha256_block(uint32_t h[8], const unsigned char *p)
{
    uint32_t w[64];
    for (int i = 0; i < 16; i++)
    {
        w[i] = (uint32_t)p[i * 4] << 24 | (uint32_t)p[i * 4 + 1] << 16 | (uint32_t)p[i * 4 + 2] << 8 | p[i * 4 + 3];
    }
    for (int i = 16; i < 64; i++)
    {
        uint32_t s0 = ROR(w[i - 15], 7) ^ ROR(w[i - 15], 18) ^ (w[i - 15] >> 3);
        uint32_t s1 = ROR(w[i - 2], 17) ^ ROR(w[i - 2], 19) ^ (w[i - 2] >> 10);
        w[i] = w[i - 16] + s0 + w[i - 7] + s1;
    }
    uint32_t a = h[0], b = h[1], c = h[2], d = h[3], e = h[4], f = h[5], g = h[6], k = h[7];
    for (int i = 0; i < 64; i++)
    {
        uint32_t t1 = k + (ROR(e, 6) ^ ROR(e, 11) ^ ROR(e, 25)) + ((e & f) ^ (~e & g)) + K[i] + w[i];
        uint32_t t2 = (ROR(a, 2) ^ ROR(a, 13) ^ ROR(a, 22)) + ((a & b) ^ (a & c) ^ (b & c));
        k = g;
        g = f;
        f = e;
        e = d + t1;
        d = c;
        c = b;
        b = a;
        a = t1 + t2;
    }
    h[0] += a; h[1] += b; h[2] += c; h[3] += d; h[4] += e; h[5] += f; h[6] += g; h[7] += k;
}

/* Hex SHA-256 of a file's content into out[65]; -1 when it can't be read. */
static int sha256_file(const char *path, char out[65])
{
    FILE *f = fopen(path, "rb");
    if (f == NULL)
    {
        return -1;
    }
    uint32_t h[8] = {0x6a09e667, 0xbb67ae85, 0x3c6ef372, 0xa54ff53a, 0x510e527f, 0x9b05688c, 0x1f83d9ab, 0x5be0cd19};
    unsigned char block[128];
    uint64_t total = 0;
    size_t n;
    while ((n = fread(block, 1, 64, f)) == 64)
    {
        sha256_block(h, block);
        total += 64;
    }
    fclose(f);
    total += n;
    block[n++] = 0x80;
    size_t padded = n <= 56 ? 64 : 128;
    memset(block + n, 0, padded - n);
    for (int i = 0; i < 8; i++)
    {
        block[padded - 1 - i] = (unsigned char)((total * 8) >> (i * 8));
    }
    sha256_block(h, block);
    if (padded == 128)
    {
        sha256_block(h, block + 64);
    }
    for (int i = 0; i < 8; i++)
    {
        sprintf(out + i * 8, "%08x", h[i]);
    }
    return 0;
}

static const uint8_t GENERIC_VERIFY_V2[16] = {0x6B, 0xC5, 0xAA, 0x00, 0x44, 0xCD, 0xD0, 0x11,
                                              0x8C, 0xC2, 0x00, 0xC0, 0x4F, 0xC2, 0x95, 0xEE};

EXPORT uint32_t WinVerifyTrust(void *hwnd, const uint8_t *action, WINTRUST_DATA *data)
{
    (void)hwnd;
    if (data == NULL || action == NULL || memcmp(action, GENERIC_VERIFY_V2, 16) != 0)
    {
        return TRUST_E_PROVIDER_UNKNOWN;
    }
    if (data->dwStateAction == 2)
    {
        /* WTD_STATEACTION_CLOSE */
        free(data->hWVTStateData);
        data->hWVTStateData = NULL;
        return 0;
    }
    if (data->dwUnionChoice != 1 || data->pFile == NULL || data->pFile->pcwszFilePath == NULL)
    {
        return TRUST_E_SUBJECT_FORM_UNKNOWN;
    }
    char *p = w2u(data->pFile->pcwszFilePath);
    char *path = win_path(p);
    free(p);
    char hash[65];
    int readable = sha256_file(path, hash) == 0;
    free(path);
    if (!readable)
    {
        return CRYPT_E_FILE_ERROR;
    }
    trust_state *st = calloc(1, sizeof(trust_state));
    st->magic = STATE_MAGIC;
    st->cert_context_magic = CERT_MAGIC;
    st->cert.cbStruct = sizeof(CRYPT_PROVIDER_CERT);
    st->cert.pCert = &st->cert_context_magic;
    world w;
    world_load(&w);
    for (world_rec *r = world_next(&w, "signature", NULL); r; r = world_next(&w, "signature", r))
    {
        const char *sha = world_get(r, "sha256");
        const char *signer = world_get(r, "signer");
        if (sha != NULL && strcasecmp(sha, hash) == 0 && signer != NULL && *signer)
        {
            st->has_signer = 1;
            snprintf(st->signer_name, sizeof st->signer_name, "%s", signer);
        }
    }
    world_free(&w);
    uint32_t rc = st->has_signer ? 0 : TRUST_E_NOSIGNATURE;
    if (data->dwStateAction == 1)
    {
        /* WTD_STATEACTION_VERIFY keeps the state until the close call. */
        data->hWVTStateData = st;
    }
    else
    {
        free(st);
    }
    return rc;
}

static trust_state *state_of(void *p)
{
    trust_state *st = p;
    return st != NULL && st->magic == STATE_MAGIC ? st : NULL;
}

EXPORT void *WTHelperProvDataFromStateData(void *state)
{
    return state_of(state);
}

EXPORT void *WTHelperGetProvSignerFromChain(void *provData, uint32_t idxSigner, int32_t counterSigner, uint32_t idxCounterSigner)
{
    (void)idxCounterSigner;
    trust_state *st = state_of(provData);
    return st != NULL && st->has_signer && idxSigner == 0 && !counterSigner ? st : NULL;
}

EXPORT void *WTHelperGetProvCertFromChain(void *signer, uint32_t idxCert)
{
    trust_state *st = state_of(signer);
    return st != NULL && st->has_signer && idxCert == 0 ? &st->cert : NULL;
}

/* crypt32: the certificate's name (any type asked gives the signer's name). */
EXPORT uint32_t CertGetNameStringW(void *certContext, uint32_t type, uint32_t flags, void *typePara, uint16_t *name, uint32_t cch)
{
    (void)type;
    (void)flags;
    (void)typePara;
    const char *text = "";
    if (certContext != NULL && *(uint32_t *)certContext == CERT_MAGIC)
    {
        trust_state *st = (trust_state *)((char *)certContext - offsetof(trust_state, cert_context_magic));
        text = st->signer_name;
    }
    size_t n = 0;
    uint16_t *w = u2w(text, &n);
    uint32_t rc = (uint32_t)n + 1;
    if (name != NULL && cch > 0)
    {
        rc = (uint32_t)u2w_buf(text, name, cch) + 1;
    }
    free(w);
    return rc;
}
