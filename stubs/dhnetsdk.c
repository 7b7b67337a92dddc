/*
 * Stand-in for the camera maker's native SDK (dhnetsdk.dll), built as libdhnetsdk.so for Mono:
 *   gcc -shared -fPIC -pthread -o libdhnetsdk.so dhnetsdk.c
 * It is not the SDK. It holds only the entry points that SDK.cs calls from DH_Search and
 * DH_NetworkConfig, and the devices it reaches are the lines of the text file named by the
 * environment variable DHNETSDK_DEVICES, read at each search and login:
 *   IP mask gateway MAC model tcpPort user password bValid
 * Lines starting with '#' are kept as they are. The structs mirror SDK.cs field for field as Mono
 * marshals them (a managed bool is 4 bytes).
 */
#include <errno.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef int BOOL;
#define TRUE 1
#define FALSE 0
#define DH_DEV_NETCFG 2
#define MAX_LINES 64
#define LINE_SIZE 256
/* Login error codes of this stand-in */
#define ERROR_PASSWORD 1
#define ERROR_NO_DEVICE 2

typedef struct {
    int iIPVersion;
    char szIP[64];
    int nPort;
    char szSubmask[64];
    char szGateway[64];
    char szMac[40];
    char szDeviceType[32];
    unsigned char byManuFactory, byDefinition, bDhcpEn, byReserved1;
    char verifyData[88];
    char szSerialNo[48];
    char szDevSoftVersion[128];
    char szDetailType[32];
    char szVendor[128];
    char szDevName[64];
    char szUserName[16];
    char szPassWord[16];
    unsigned short nHttpPort;
    char cReserved[254];
    int outOfRange;
} DEVICE_NET_INFO_EX;

typedef struct {
    char sDevIPAddr[16], sDevIPMask[16], sGatewayIP[16];
    unsigned char dwNetInterface, bTranMedia, bValid, bDefaultEth;
    char byMACAddr[40];
} DH_ETHERNET;

typedef struct {
    unsigned char byEnable, byAssistant;
    unsigned short wHostPort;
    char sHostIPAddr[16], sHostUser[64], sHostPassword[32];
} DH_REMOTE_HOST;

typedef struct {
    char sMailIPAddr[16];
    unsigned short wMailPort, wReserved;
    char sSenderAddr[128], sUserName[16], sUserPsw[16], sDestAddr[128], sCcAddr[128], sBccAddr[128], sSubject[64];
} DH_MAIL_CFG;

typedef struct {
    unsigned int dwSize;
    char sDevName[16];
    unsigned short wTcpMaxConnectNum, wTcpPort, wUdpPort, wHttpPort, wHttpsPort, wSslPort;
    DH_ETHERNET stEtherNet[2];
    DH_REMOTE_HOST struAlarmHost, struLogHost, struSmtpHost, struMultiCast, struNfs, struPppoe;
    char sPppoeIP[16];
    DH_REMOTE_HOST struDdns;
    char sDdnsHostName[64];
    DH_REMOTE_HOST struDns;
    DH_MAIL_CFG struMail;
} DHDEV_NET_CFG;

_Static_assert(sizeof(DEVICE_NET_INFO_EX) == 1056, "DEVICE_NET_INFO_EX as SDK.cs marshals it");
_Static_assert(sizeof(DHDEV_NET_CFG) == 1852, "DHDEV_NET_CFG as SDK.cs marshals it");

typedef void (*fSearchDevicesCB)(DEVICE_NET_INFO_EX *pDevNetInfo, void *pUserData);

typedef struct {
    char ip[16], mask[16], gateway[16], mac[40], model[32], user[16], password[16];
    int port;
    unsigned int bValid;
} device;

static device g_logins[MAX_LINES];
static int g_loginCount;
static pthread_t g_searchThread;
static fSearchDevicesCB g_searchCallback;
static void *g_searchUserData;

static int parse(const char *line, device *d)
{
    return line[0] != '#' && sscanf(line, "%15s %15s %15s %39s %31s %d %15s %15s %i", d->ip, d->mask, d->gateway,
                                    d->mac, d->model, &d->port, d->user, d->password, &d->bValid) == 9;
}

/* Reads the raw lines of the devices file; returns how many, or -1 when it can't be opened. */
static int read_lines(char lines[][LINE_SIZE])
{
    const char *path = getenv("DHNETSDK_DEVICES");
    FILE *f = path ? fopen(path, "r") : NULL;
    int n = 0;
    if (!f)
        return -1;
    while (n < MAX_LINES && fgets(lines[n], LINE_SIZE, f))
        n++;
    fclose(f);
    return n;
}

static int load(device *devices)
{
    char lines[MAX_LINES][LINE_SIZE];
    int n = read_lines(lines), count = 0;
    for (int i = 0; i < n; i++)
        count += parse(lines[i], &devices[count]);
    return count;
}

static void to_search_record(const device *d, DEVICE_NET_INFO_EX *info)
{
    memset(info, 0, sizeof *info);
    info->iIPVersion = 4;
    info->nPort = d->port;
    strcpy(info->szIP, d->ip);
    strcpy(info->szSubmask, d->mask);
    strcpy(info->szGateway, d->gateway);
    strcpy(info->szMac, d->mac);
    strcpy(info->szDeviceType, d->model);
}

BOOL CLIENT_Init(void *cbDisConnect, void *dwUser)
{
    return TRUE;
}

void CLIENT_Cleanup(void)
{
    g_loginCount = 0;
}

/* Every line answers through the callback, as the devices answer the search. */
static void *search_devices(void *unused)
{
    device devices[MAX_LINES];
    DEVICE_NET_INFO_EX info;
    int n = load(devices);
    for (int i = 0; i < n; i++) {
        to_search_record(&devices[i], &info);
        g_searchCallback(&info, g_searchUserData);
    }
    return NULL;
}

int CLIENT_StartSearchDevices(fSearchDevicesCB cbSearchDevices, void *pUserData, const char *szLocalIp)
{
    g_searchCallback = cbSearchDevices;
    g_searchUserData = pUserData;
    return pthread_create(&g_searchThread, NULL, search_devices, NULL) == 0 ? 1 : 0;
}

BOOL CLIENT_StopSearchDevices(int lSearchHandle)
{
    if (lSearchHandle == 0)
        return FALSE;
    pthread_join(g_searchThread, NULL);
    return TRUE;
}

/* Waits dwSearchTime ms for the answers, then writes the records that fit into szBuf. */
BOOL CLIENT_SearchDevices(char *szBuf, int nBufLen, int *pRetLen, unsigned int dwSearchTime, const char *szLocalIp)
{
    device devices[MAX_LINES];
    struct timespec wait = { dwSearchTime / 1000, (dwSearchTime % 1000) * 1000000L };
    int n, written = 0;
    /* Mono's signals interrupt the wait; it goes on for the time left */
    while (nanosleep(&wait, &wait) == -1 && errno == EINTR)
        ;
    n = load(devices);
    for (int i = 0; i < n && (written + 1) * (int)sizeof(DEVICE_NET_INFO_EX) <= nBufLen; i++, written++)
        to_search_record(&devices[i], (DEVICE_NET_INFO_EX *)szBuf + written);
    *pRetLen = written * (int)sizeof(DEVICE_NET_INFO_EX);
    return TRUE;
}

int CLIENT_Login(const char *pchDVRIP, unsigned short wDVRPort, const char *pchUserName, const char *pchPassword,
                 void *lpDeviceInfo, int *error)
{
    device devices[MAX_LINES];
    int n = load(devices);
    *error = ERROR_NO_DEVICE;
    for (int i = 0; i < n; i++) {
        if (strcmp(devices[i].ip, pchDVRIP) != 0 || devices[i].port != wDVRPort)
            continue;
        if (strcmp(devices[i].user, pchUserName) != 0 || strcmp(devices[i].password, pchPassword) != 0) {
            *error = ERROR_PASSWORD;
            return 0;
        }
        if (g_loginCount == MAX_LINES)
            return 0;
        *error = 0;
        g_logins[g_loginCount] = devices[i];
        return ++g_loginCount;
    }
    return 0;
}

static device *logged_in(int lLoginID)
{
    return lLoginID > 0 && lLoginID <= g_loginCount ? &g_logins[lLoginID - 1] : NULL;
}

BOOL CLIENT_GetDevConfig(int lLoginID, unsigned int dwCommand, int lChannel, void *lpOutBuffer,
                         unsigned int dwOutBufferSize, unsigned int *lpBytesReturned, int waittime)
{
    device *d = logged_in(lLoginID);
    DHDEV_NET_CFG *cfg = lpOutBuffer;
    if (!d || dwCommand != DH_DEV_NETCFG || dwOutBufferSize < sizeof *cfg)
        return FALSE;
    memset(cfg, 0, sizeof *cfg);
    cfg->dwSize = sizeof *cfg;
    cfg->wTcpPort = (unsigned short)d->port;
    strcpy(cfg->stEtherNet[0].sDevIPAddr, d->ip);
    strcpy(cfg->stEtherNet[0].sDevIPMask, d->mask);
    strcpy(cfg->stEtherNet[0].sGatewayIP, d->gateway);
    strcpy(cfg->stEtherNet[0].byMACAddr, d->mac);
    cfg->stEtherNet[0].bValid = (unsigned char)d->bValid;
    *lpBytesReturned = sizeof *cfg;
    return TRUE;
}

/* Stores the first Ethernet entry into every line of the logged-in device and rewrites the file. */
BOOL CLIENT_SetDevConfig(int lLoginID, unsigned int dwCommand, int lChannel, void *lpInBuffer,
                         unsigned int dwInBufferSize, int waittime)
{
    device *d = logged_in(lLoginID), line;
    const DH_ETHERNET *eth = &((DHDEV_NET_CFG *)lpInBuffer)->stEtherNet[0];
    char lines[MAX_LINES][LINE_SIZE];
    const char *path = getenv("DHNETSDK_DEVICES");
    int n = read_lines(lines), found = 0;
    FILE *f;
    if (!d || dwCommand != DH_DEV_NETCFG || dwInBufferSize < sizeof(DHDEV_NET_CFG) || n < 0 || !(f = fopen(path, "w")))
        return FALSE;
    for (int i = 0; i < n; i++) {
        if (parse(lines[i], &line) && strcmp(line.ip, d->ip) == 0 && line.port == d->port) {
            fprintf(f, "%.15s %.15s %.15s %s %s %d %s %s 0x%02X\n", eth->sDevIPAddr, eth->sDevIPMask, eth->sGatewayIP,
                    line.mac, line.model, line.port, line.user, line.password, eth->bValid);
            found = 1;
        } else {
            fputs(lines[i], f);
        }
    }
    fclose(f);
    return found;
}
