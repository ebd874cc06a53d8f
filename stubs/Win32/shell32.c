/*
 * Stand-in for the Windows library shell32.dll, written for this project.
 * Built as libshell32.so beside QUALERIO.exe for Mono on Linux. It exports
 * only the functions the GUI calls.
 */
#include <stdint.h>
#include <string.h>

#define SHGFI_TYPENAME 0x400
#define DISPLAYNAME_LEN 260
#define TYPENAME_LEN 80
/* SHFILEINFO: hIcon, iIcon, dwAttributes, then szDisplayName[260], szTypeName[80]. */
#define NAMES_OFFSET (sizeof(void *) + 8)

/* Copies the type name Windows shows for a file it has no program for:
   the extension upper-cased + " File", or "File" without one. */
static void type_name(const char *path, char *out, size_t size)
{
    const char *name = path, *dot, *p;
    size_t n = 0;

    for (p = path; *p; p++)
        if (*p == '/' || *p == '\\')
            name = p + 1;
    dot = strrchr(name, '.');
    if (dot && dot[1]) {
        for (p = dot + 1; *p && n + 6 < size; p++)
            out[n++] = (*p >= 'a' && *p <= 'z') ? *p - 'a' + 'A' : *p;
        while (n > 0 && ((unsigned char)*p & 0xC0) == 0x80) {
            n--; /* don't cut a UTF-8 character in two */
            p--;
        }
        out[n++] = ' ';
    }
    strcpy(out + n, "File");
}

/* Mono marshals CharSet.Auto strings as UTF-8, so the path is a char * and
   the struct's ByValTStr fields are 260 and 80 bytes (struct size 360). */
intptr_t SHGetFileInfo(const char *pszPath, uint32_t dwFileAttributes, void *psfi,
                       uint32_t cbFileInfo, uint32_t uFlags)
{
    (void)dwFileAttributes;
    if (!pszPath || !psfi || cbFileInfo < NAMES_OFFSET + DISPLAYNAME_LEN + TYPENAME_LEN)
        return 0;
    memset(psfi, 0, cbFileInfo);
    if (uFlags & SHGFI_TYPENAME)
        type_name(pszPath, (char *)psfi + NAMES_OFFSET + DISPLAYNAME_LEN, TYPENAME_LEN);
    return 1;
}
