/*
 * Stand-in for the Windows library user32.dll, written for this project.
 * Under Mono on Linux the GUI (QUALERIO.exe) P/Invokes user32 and finds this
 * file, built as libuser32.so beside the exe. It exports only the functions the
 * GUI calls. There are no Win32 windows here, so each call does nothing and
 * reports success.
 */
#include <stdint.h>

/* Any non-null value: the callers only hand it back to ReleaseDC and friends. */
#define DUMMY_DC ((void *)(intptr_t)1)

void SwitchToThisWindow(void *hwnd, int fAltTab)
{
    (void)hwnd; (void)fAltTab;
}

void *GetDC(void *hwnd)
{
    (void)hwnd;
    return DUMMY_DC;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    (void)hwnd; (void)hdc;
    return 1;
}

int UpdateLayeredWindow(void *hwnd, void *hdcDst, void *pptDst, void *psize, void *hdcSrc,
                        void *pptSrc, int crKey, void *pblend, int dwFlags)
{
    (void)hwnd; (void)hdcDst; (void)pptDst; (void)psize; (void)hdcSrc;
    (void)pptSrc; (void)crKey; (void)pblend; (void)dwFlags;
    return 1;
}

/* This library replaces Mono's built-in user32 stub, which had SendMessage;
   the messages the GUI sends (WM_SETREDRAW, EM_GET/SETEVENTMASK) have no
   meaning here. */
intptr_t SendMessage(void *hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    (void)hwnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}
