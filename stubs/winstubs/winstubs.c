/*
 * Stand-in for the Windows API calls that Mono lacks (user32, wininet), built as libwinstubs.so
 * and mapped with <dllmap> in each program's .config. This machine has no cross-process window
 * messages and no window menus: the message calls accept the message and report success, the
 * menu and window calls act on nothing and report success, FindWindow and GetWindow find nothing.
 * Strings arrive as UTF-8 char*, bool as a 32-bit int.
 */
#include <stdio.h>
#include <string.h>

/* The same id (0xC000 to 0xFFFF) for the same string in every process: a hash of the string. */
static unsigned int message_id(const char *name)
{
    unsigned int hash = 2166136261u;
    for (; name != NULL && *name; name++)
        hash = (hash ^ (unsigned char)*name) * 16777619u;
    return 0xC000 + (hash % 0x4000);
}

unsigned int RegisterWindowMessage(const char *name) { return message_id(name); }
unsigned int RegisterWindowMessageA(const char *name) { return message_id(name); }
unsigned int RegisterWindowMessageW(const char *name) { return message_id(name); }

long PostMessage(void *hwnd, unsigned int msg, long wparam, long lparam) { return 1; }
long PostMessageA(void *hwnd, unsigned int msg, long wparam, long lparam) { return 1; }
long PostMessageW(void *hwnd, unsigned int msg, long wparam, long lparam) { return 1; }
long SendMessage(void *hwnd, unsigned int msg, long wparam, long lparam) { return 1; }
long SendMessageA(void *hwnd, unsigned int msg, long wparam, long lparam) { return 1; }
long SendMessageW(void *hwnd, unsigned int msg, long wparam, long lparam) { return 1; }

static int the_menu;
void *GetSystemMenu(void *hwnd, int revert) { return &the_menu; }
int GetMenuItemCount(void *menu) { return 0; }
int RemoveMenu(void *menu, int position, int flags) { return 1; }

int SetForegroundWindow(void *hwnd) { return 1; }
int ShowWindow(void *hwnd, int show) { return 1; }
void *FindWindow(const char *cls, const char *name) { return NULL; }
void *FindWindowA(const char *cls, const char *name) { return NULL; }
void *FindWindowW(const char *cls, const char *name) { return NULL; }
void *GetWindow(void *hwnd, unsigned int cmd) { return NULL; }

/* Connected when the kernel lists a route that is up (flag RTF_UP) in /proc/net/route. */
int InternetGetConnectedState(int *description, int reserved)
{
    char line[512], iface[64];
    unsigned int destination, gateway, flags;
    int connected = 0;
    FILE *routes = fopen("/proc/net/route", "r");
    if (description != NULL)
        *description = 0;
    if (routes == NULL)
        return 0;
    if (fgets(line, sizeof line, routes) != NULL)
        while (fgets(line, sizeof line, routes) != NULL)
            if (sscanf(line, "%63s %x %x %x", iface, &destination, &gateway, &flags) == 4 && (flags & 1))
                connected = 1;
    fclose(routes);
    return connected;
}
