/*
 * Stand-in for the Windows user32.dll, for builds that run under Mono on Linux.
 * Only the three calls JalbeLio.NativeMethods imports are here. Mono finds this
 * library as libuser32.so beside the exe (JalbeLio.csproj builds it with gcc).
 * There are no real windows to reach, so SetParent and PostMessage do nothing.
 */
#include <stdint.h>

/* Registered message ids lie in 0xC000..0xFFFF. The id is derived from the name
 * alone (FNV-1a of its UTF-16 code units), so every process gets the same id. */
unsigned int RegisterWindowMessageW(const uint16_t *name)
{
    uint32_t hash = 2166136261u;
    for (; *name; name++)
    {
        hash ^= *name;
        hash *= 16777619u;
    }
    return 0xC000u + hash % 0x4000u;
}

void *SetParent(void *child, void *newParent)
{
    return 0;
}

int PostMessageW(void *hwnd, unsigned int msg, void *wParam, void *lParam)
{
    return 1;
}
