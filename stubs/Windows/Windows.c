/* Stand-in for Windows' mpr.dll (WNetAddConnection2A, WNetCancelConnection2A) and kernel32.dll (SetVolumeLabelW): a drive is a link in a drives folder */
#include <ctype.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>
#include <unistd.h>

#define NO_ERROR 0
#define ERROR_BAD_NET_NAME 67
#define ERROR_ALREADY_ASSIGNED 85
#define ERROR_NOT_CONNECTED 2250

/* NETRESOURCEA as CNetworkDrive marshals it: LayoutKind.Sequential, CharSet.Ansi */
typedef struct {
    int dwScope, dwType, dwDisplayType, dwUsage;
    const char *lpLocalName, *lpRemoteName, *lpComment, *lpProvider;
} NETRESOURCEA;

/* The drives folder is $WRENCHDRIVE_DRIVES, else /tmp/WrenchDrive/Drives; drive "S:" is the link S in it, its label the file S.label */
static void drive_path(const char *name, const char *suffix, char *path)
{
    const char *dir = getenv("WRENCHDRIVE_DRIVES");
    char *p;

    snprintf(path, PATH_MAX, "%s", dir && *dir ? dir : "/tmp/WrenchDrive/Drives");
    for (p = path + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(path, 0777); *p = '/'; }
    mkdir(path, 0777);
    snprintf(p, PATH_MAX - (p - path), "/%c%s", toupper((unsigned char)name[0]), suffix);
}

int WNetAddConnection2A(NETRESOURCEA *lpNetResource, const char *lpPassword, const char *lpUserName, int dwFlags)
{
    char link[PATH_MAX];
    struct stat st;

    drive_path(lpNetResource->lpLocalName, "", link);
    if (lstat(link, &st) == 0) return ERROR_ALREADY_ASSIGNED;
    if (stat(lpNetResource->lpRemoteName, &st) != 0 || !S_ISDIR(st.st_mode)) return ERROR_BAD_NET_NAME;
    return symlink(lpNetResource->lpRemoteName, link) == 0 ? NO_ERROR : ERROR_BAD_NET_NAME;
}

int WNetCancelConnection2A(const char *lpName, int dwFlags, int fForce)
{
    char link[PATH_MAX], label[PATH_MAX];

    drive_path(lpName, "", link);
    drive_path(lpName, ".label", label);
    if (unlink(link) != 0) return ERROR_NOT_CONNECTED;
    unlink(label);
    return NO_ERROR;
}

/* CharSet.Auto: on Linux Mono passes the strings as UTF-8 (char *), not UTF-16 */
int SetVolumeLabelW(const char *lpRootPathName, const char *lpVolumeName)
{
    char label[PATH_MAX];
    FILE *f;

    drive_path(lpRootPathName, ".label", label);
    if ((f = fopen(label, "w")) == NULL) return 0;
    fputs(lpVolumeName ? lpVolumeName : "", f);
    return fclose(f) == 0;
}
