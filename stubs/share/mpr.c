/* Stand-in for Windows mpr.dll's WNetAddConnection2 / WNetCancelConnection2, which Mono lacks, and for the
   Windows file server behind them.
   Built into libmprstub.so by CounterTool.csproj on non-Windows and mapped by the <dllmap> in CounterTool's
   App.config. The server is a folder, $JALROVIK_SHARE_ROOT (default /tmp/jalrovik-share, made by share.sh):
   each folder in it is a share, and its file "accounts" holds one "user:password" line per account.
   A connection to \\server\share is a symbolic link of exactly that name in the working directory, to the
   share folder: Mono takes \\server\share as a relative file name, so the caller's file calls go through it. */
#include <arpa/inet.h>
#include <limits.h>
#include <netdb.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/socket.h>
#include <unistd.h>

#define ERROR_BAD_NETPATH 53
#define ERROR_BAD_NET_NAME 67
#define ERROR_LOGON_FAILURE 1326
#define ERROR_NOT_CONNECTED 2250

typedef struct
{
    int dwScope;
    int dwType;
    int dwDisplayType;
    int dwUsage;
    const uint16_t *lpLocalName;
    const uint16_t *lpRemoteName;
    const uint16_t *lpComment;
    const uint16_t *lpProvider;
} NETRESOURCE;

/* UTF-16 to UTF-8 (characters of the basic plane), into a buffer of PATH_MAX bytes. */
static void to_utf8(const uint16_t *text, char *out)
{
    size_t n = 0;
    for (; text != NULL && *text != 0 && n < PATH_MAX - 4; text++)
    {
        uint16_t c = *text;
        if (c < 0x80)
            out[n++] = (char)c;
        else if (c < 0x800)
        {
            out[n++] = (char)(0xC0 | (c >> 6));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            out[n++] = (char)(0xE0 | (c >> 12));
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
}

static const char *server_root(void)
{
    const char *root = getenv("JALROVIK_SHARE_ROOT");
    return root != NULL && root[0] != 0 ? root : "/tmp/jalrovik-share";
}

/* True when the server name resolves to an address of this machine (127.0.0.0/8 or ::1). */
static int is_this_machine(const char *server)
{
    struct addrinfo *found, *a;
    int local = 0;
    if (getaddrinfo(server, NULL, NULL, &found) != 0)
        return 0;
    for (a = found; a != NULL && !local; a = a->ai_next)
    {
        if (a->ai_family == AF_INET)
            local = (ntohl(((struct sockaddr_in *)a->ai_addr)->sin_addr.s_addr) >> 24) == 127;
        else if (a->ai_family == AF_INET6)
            local = memcmp(&((struct sockaddr_in6 *)a->ai_addr)->sin6_addr, &in6addr_loopback, sizeof(struct in6_addr)) == 0;
    }
    freeaddrinfo(found);
    return local;
}

static int account_matches(const char *user, const char *password)
{
    char path[PATH_MAX], line[1024], wanted[1024];
    FILE *accounts;
    int match = 0;
    snprintf(path, sizeof(path), "%s/accounts", server_root());
    snprintf(wanted, sizeof(wanted), "%s:%s", user, password);
    accounts = fopen(path, "r");
    if (accounts == NULL)
        return 0;
    while (!match && fgets(line, sizeof(line), accounts) != NULL)
    {
        line[strcspn(line, "\r\n")] = 0;
        match = strcmp(line, wanted) == 0;
    }
    fclose(accounts);
    return match;
}

int WNetAddConnection2(const NETRESOURCE *resource, const uint16_t *password, const uint16_t *username, int flags)
{
    char name[PATH_MAX], user[PATH_MAX], secret[PATH_MAX], server[PATH_MAX], share[PATH_MAX * 2], folder[PATH_MAX], root[PATH_MAX];
    char *separator, *c;
    struct stat info;
    (void)flags;

    to_utf8(resource != NULL ? resource->lpRemoteName : NULL, name);
    if (strncmp(name, "\\\\", 2) != 0 || (separator = strchr(name + 2, '\\')) == NULL)
        return ERROR_BAD_NETPATH;
    snprintf(server, sizeof(server), "%.*s", (int)(separator - name - 2), name + 2);
    if (!is_this_machine(server))
        return ERROR_BAD_NETPATH;

    snprintf(share, sizeof(share), "%s/%s", server_root(), separator + 1);
    for (c = share; *c != 0; c++)
        if (*c == '\\')
            *c = '/';
    if (realpath(server_root(), root) == NULL || realpath(share, folder) == NULL || stat(folder, &info) != 0 ||
        !S_ISDIR(info.st_mode) || strncmp(folder, root, strlen(root)) != 0 || folder[strlen(root)] != '/')
        return ERROR_BAD_NET_NAME;

    to_utf8(username, user);
    to_utf8(password, secret);
    if (!account_matches(user, secret))
        return ERROR_LOGON_FAILURE;

    if (lstat(name, &info) == 0 && S_ISLNK(info.st_mode))
        unlink(name);
    return symlink(folder, name) == 0 ? 0 : ERROR_BAD_NET_NAME;
}

int WNetCancelConnection2(const uint16_t *name, int flags, int force)
{
    char link[PATH_MAX];
    struct stat info;
    (void)flags;
    (void)force;

    to_utf8(name, link);
    if (lstat(link, &info) != 0 || !S_ISLNK(info.st_mode) || unlink(link) != 0)
        return ERROR_NOT_CONNECTED;
    return 0;
}
