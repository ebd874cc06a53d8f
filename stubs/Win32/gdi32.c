/*
 * Stand-in for the Windows library gdi32.dll, written for this project.
 * Built as libgdi32.so beside QUALERIO.exe; QUALERIO.exe.config maps gdi32.dll
 * to it under Mono (Mono's own map sends gdi32 to libgdiplus, which lacks these).
 * It exports only the functions the GUI calls: they do nothing and report
 * success.
 */
#include <stdint.h>

#define DUMMY_HANDLE ((void *)(intptr_t)1)

void *CreateCompatibleDC(void *hdc)
{
    (void)hdc;
    return DUMMY_HANDLE;
}

void *SelectObject(void *hdc, void *hobj)
{
    (void)hdc; (void)hobj;
    return DUMMY_HANDLE; /* the "previously selected" object */
}

int DeleteObject(void *hobj)
{
    (void)hobj;
    return 1;
}

int DeleteDC(void *hdc)
{
    (void)hdc;
    return 1;
}
