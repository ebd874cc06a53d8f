/*
 * Stand-in for the Windows library kernel32.dll, written for this project.
 * Built as libkernel32.so beside QUALERIO.exe for Mono on Linux. It exports
 * only the functions the GUI calls.
 */
#include <stdint.h>

/* Windows' pseudo handle for the current process. */
void *GetCurrentProcess(void)
{
    return (void *)(intptr_t)-1;
}

/* Trimming the working set is only a hint; report success. */
int SetProcessWorkingSetSize(void *hProcess, int dwMin, int dwMax)
{
    (void)hProcess; (void)dwMin; (void)dwMax;
    return 1;
}
