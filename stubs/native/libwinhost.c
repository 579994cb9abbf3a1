/* Stand-in for the Windows DLLs the tag editor calls through P/Invoke (user32.dll, shell32.dll,
 * Shcore.dll), which Mono on Linux doesn't have. The build compiles it with gcc into
 * libwinhost.so beside MusicTagWinApp.exe, and the dllmap entries of MusicTagWinApp.exe.config
 * (src/MusicTagWinApp/App.config) send those DLL names here.
 * Only the functions the program reaches under Mono, with the entry names it declares. Messages to
 * Mono's own controls are answered by the managed side (stubs/com/MonoListViewBridge.cs). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdio.h>
#include <pthread.h>
#include <spawn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <sys/wait.h>
#include <unistd.h>

typedef int32_t HRESULT;
#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_FAIL ((HRESULT)0x80004005)
#define E_ACCESSDENIED ((HRESULT)0x80070005)
#define E_INVALIDARG ((HRESULT)0x80070057)
#define HRESULT_FILE_NOT_FOUND ((HRESULT)0x80070002)

#define SIGDN_FILESYSPATH 0x80058000u
#define SHGFI_SMALLICON 0x0001
#define SHGFI_ICON 0x0100

extern char **environ;

/* ---- user32: SendMessage, GetMessagePos ------------------------------------------------ */

/* The managed side: answers a message for a Mono control, and gives the position of the mouse
 * message being handled. */
static intptr_t (*bridge_send)(void *hwnd, unsigned msg, intptr_t wParam, intptr_t lParam);
static uint32_t (*bridge_pos)(void);

void WinHostBridge(void *send, void *pos)
{
    bridge_send = send;
    bridge_pos = pos;
}

intptr_t SendMessage(void *hwnd, unsigned msg, intptr_t wParam, intptr_t lParam)
{
    return hwnd && bridge_send ? bridge_send(hwnd, msg, wParam, lParam) : 0;
}

uint32_t GetMessagePos(void)
{
    return bridge_pos ? bridge_pos() : 0;
}

/* ---- user32: GetWindowThreadProcessId --------------------------------------------------- */

/* The program's windows are made and driven by its UI thread, the one asking. */
int GetWindowThreadProcessId(void *hwnd, int *processId)
{
    if (!hwnd)
        return 0;
    if (processId)
        *processId = getpid();
    return (int)syscall(SYS_gettid);
}

/* ---- Shcore: SetProcessDpiAwareness ----------------------------------------------------- */

/* As on Windows the awareness is set once; X11 draws at the display's own pixels either way. */
HRESULT SetProcessDpiAwareness(int value)
{
    static int awareness = -1;
    if (value < 0 || value > 2)
        return E_INVALIDARG;
    if (__atomic_load_n(&awareness, __ATOMIC_SEQ_CST) >= 0)
        return E_ACCESSDENIED;
    __atomic_store_n(&awareness, value, __ATOMIC_SEQ_CST);
    return S_OK;
}

/* ---- shell32: shell items and item lists ------------------------------------------------ */

static char *utf8_from_utf16(const uint16_t *s)
{
    size_t n = 0, o = 0;
    while (s[n])
        n++;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; out && i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80)
            out[o++] = (char)c;
        else if (c < 0x800)
            out[o++] = (char)(0xC0 | c >> 6), out[o++] = (char)(0x80 | (c & 0x3F));
        else if (c < 0x10000)
            out[o++] = (char)(0xE0 | c >> 12), out[o++] = (char)(0x80 | (c >> 6 & 0x3F)), out[o++] = (char)(0x80 | (c & 0x3F));
        else
            out[o++] = (char)(0xF0 | c >> 18), out[o++] = (char)(0x80 | (c >> 12 & 0x3F)), out[o++] = (char)(0x80 | (c >> 6 & 0x3F)), out[o++] = (char)(0x80 | (c & 0x3F));
    }
    if (out)
        out[o] = 0;
    return out;
}

/* IShellItem: IUnknown, BindToHandler, GetParent, GetDisplayName, GetAttributes, Compare. */
typedef struct ShellItem ShellItem;
typedef struct {
    HRESULT (*QueryInterface)(ShellItem *, const uint8_t *iid, void **out);
    uint32_t (*AddRef)(ShellItem *);
    uint32_t (*Release)(ShellItem *);
    HRESULT (*BindToHandler)(ShellItem *);
    HRESULT (*GetParent)(ShellItem *);
    HRESULT (*GetDisplayName)(ShellItem *, uint32_t sigdn, char **name);
    HRESULT (*GetAttributes)(ShellItem *);
    HRESULT (*Compare)(ShellItem *);
} ShellItemVtbl;
struct ShellItem {
    const ShellItemVtbl *vtbl;
    uint32_t refs;
    char *path;
};

/* {00000000-0000-0000-C000-000000000046} and {43826D1E-E718-42EE-BC55-A1E261C37BFE} as laid out in memory. */
static const uint8_t IID_IUnknown[16] = {0, 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46};
static const uint8_t IID_IShellItem[16] = {0x1E, 0x6D, 0x82, 0x43, 0x18, 0xE7, 0xEE, 0x42, 0xBC, 0x55, 0xA1, 0xE2, 0x61, 0xC3, 0x7B, 0xFE};

static uint32_t item_addref(ShellItem *s) { return __atomic_add_fetch(&s->refs, 1, __ATOMIC_SEQ_CST); }

static uint32_t item_release(ShellItem *s)
{
    uint32_t refs = __atomic_sub_fetch(&s->refs, 1, __ATOMIC_SEQ_CST);
    if (!refs) {
        free(s->path);
        free(s);
    }
    return refs;
}

static HRESULT item_query(ShellItem *s, const uint8_t *iid, void **out)
{
    if (!out)
        return E_POINTER;
    *out = NULL;
    if (memcmp(iid, IID_IUnknown, 16) && memcmp(iid, IID_IShellItem, 16))
        return E_NOINTERFACE;
    item_addref(s);
    *out = s;
    return S_OK;
}

/* The name is allocated as CoTaskMemAlloc does on Mono (malloc), in the encoding Mono reads
 * for PtrToStringAuto here (UTF-8). */
static HRESULT item_name(ShellItem *s, uint32_t sigdn, char **name)
{
    if (!name)
        return E_POINTER;
    *name = NULL;
    if (sigdn != SIGDN_FILESYSPATH)
        return E_INVALIDARG;
    return (*name = strdup(s->path)) ? S_OK : E_FAIL;
}

static HRESULT item_not_here(ShellItem *s) { (void)s; return E_NOTIMPL; }

static const ShellItemVtbl item_vtbl = {item_query, item_addref, item_release, item_not_here, item_not_here, item_name, item_not_here, item_not_here};

HRESULT SHCreateItemFromParsingName(const uint16_t *path, void *bindContext, const uint8_t *iid, void **item)
{
    struct stat st;
    (void)bindContext;
    if (!item)
        return E_POINTER;
    *item = NULL;
    if (!path || !iid)
        return E_INVALIDARG;
    if (memcmp(iid, IID_IUnknown, 16) && memcmp(iid, IID_IShellItem, 16))
        return E_NOINTERFACE;
    char *p = utf8_from_utf16(path);
    if (!p || stat(p, &st)) {
        free(p);
        return HRESULT_FILE_NOT_FOUND;
    }
    ShellItem *s = calloc(1, sizeof *s);
    if (!s) {
        free(p);
        return E_FAIL;
    }
    s->vtbl = &item_vtbl;
    s->refs = 1;
    s->path = p;
    *item = s;
    return S_OK;
}

/* An item list here is the path it stands for. */
void *ILCreateFromPath(const char *path)
{
    struct stat st;
    return path && !stat(path, &st) ? strdup(path) : NULL;
}

void ILFree(void *pidl)
{
    free(pidl);
}

static void *reap(void *pid)
{
    waitpid((pid_t)(intptr_t)pid, NULL, 0);
    return NULL;
}

/* The desktop's file manager opens the folder (a file's own folder) through xdg-open; it can't
 * be told which items to select. */
HRESULT SHOpenFolderAndSelectItems(const char *pidlFolder, uint32_t count, void *items, uint32_t flags)
{
    struct stat st;
    pthread_t t;
    pid_t pid;
    (void)count, (void)items, (void)flags;
    if (!pidlFolder || stat(pidlFolder, &st))
        return E_INVALIDARG;
    char *folder = strdup(pidlFolder), *slash;
    if (!folder)
        return E_FAIL;
    if (!S_ISDIR(st.st_mode) && (slash = strrchr(folder, '/')))
        slash == folder ? (slash[1] = 0) : (*slash = 0);
    char *argv[] = {"xdg-open", folder, NULL};
    int err = posix_spawnp(&pid, "xdg-open", NULL, NULL, argv, environ);
    free(folder);
    if (err)
        return (HRESULT)(0x80070000 | (err == ENOENT ? 2 : 0x1F));
    if (pthread_create(&t, NULL, reap, (void *)(intptr_t)pid) == 0)
        pthread_detach(t);
    return S_OK;
}

/* SHFILEINFO as InstanceSystemContainer.TokenContainer lays it out (ANSI strings under Mono). */
typedef struct {
    void *hIcon;
    int32_t iIcon;
    uint32_t dwAttributes;
    char szDisplayName[260], szTypeName[80];
} FileInfo;

/* The MIME type the shared MIME database gives a file name's extension (globs2 is sorted by weight). */
static int mime_type(const char *path, char *mime, size_t size)
{
    const char *dot = strrchr(path, '.'), *slash = strrchr(path, '/');
    char line[512];
    int found = 0;
    FILE *globs = fopen("/usr/share/mime/globs2", "r");
    if (!globs)
        return 0;
    while (!found && dot && (!slash || dot > slash) && fgets(line, sizeof line, globs)) {
        char *type = strchr(line, ':'), *glob = type ? strchr(type + 1, ':') : NULL;
        if (!glob || strncmp(glob + 1, "*.", 2))
            continue;
        *glob = 0;
        glob[1 + strcspn(glob + 1, ":\n")] = 0;
        if (!strcasecmp(glob + 2, dot + 1) && strlen(type + 1) < size)
            found = (strcpy(mime, type + 1), 1);
    }
    fclose(globs);
    return found;
}

/* The icon of the type from the icon themes, as a GDI+ image: an HICON under Mono is one. */
static void *type_icon(const char *path, int px)
{
    static const char *themes[] = {"Adwaita", "hicolor"};
    char mime[256] = "application/octet-stream", names[3][256], file[1024];
    uint16_t wide[1024];
    void *image = NULL;
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
    int (*create)(const uint16_t *, void **) = gdiplus ? (int (*)(const uint16_t *, void **))dlsym(gdiplus, "GdipCreateBitmapFromFile") : NULL;
    if (!create)
        return NULL;
    mime_type(path, mime, sizeof mime);
    /* The type's own icon, then its media's generic one, then the generic file's. */
    snprintf(names[0], sizeof names[0], "%s", mime);
    snprintf(names[1], sizeof names[1], "%.*s/x-generic", (int)strcspn(mime, "/"), mime);
    snprintf(names[2], sizeof names[2], "application/x-generic");
    for (int n = 0; !image && n < 3; n++) {
        *strchr(names[n], '/') = '-';
        for (int t = 0; !image && t < 2; t++) {
            snprintf(file, sizeof file, "/usr/share/icons/%s/%dx%d/mimetypes/%s.png", themes[t], px, px, names[n]);
            if (access(file, R_OK))
                continue;
            for (int i = 0; (wide[i] = (unsigned char)file[i]); i++)
                ;
            if (create(wide, &image))
                image = NULL;
        }
    }
    return image;
}

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, FileInfo *info, uint32_t size, uint32_t flags)
{
    (void)attributes;
    if (!path || !info || size < sizeof *info || !(flags & SHGFI_ICON))
        return 0;
    info->hIcon = type_icon(path, flags & SHGFI_SMALLICON ? 16 : 32);
    return info->hIcon != NULL;
}
