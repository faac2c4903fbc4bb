/*
 * kernel32.c - stand-in for the one kernel32.dll function the install utility imports,
 * GetShortPathName. Linux has no 8.3 short names: the short form of an existing path is the
 * path itself. As on Windows, the result is the length copied (without the NUL), the size
 * needed (with the NUL) when the buffer is too small, and 0 when the path does not exist.
 */
#include <string.h>
#include <sys/stat.h>

int GetShortPathName(const char *longPath, char *shortPath, int bufferSize)
{
    struct stat st;
    if (!longPath || stat(longPath, &st) != 0)
        return 0;
    int length = (int)strlen(longPath);
    if (!shortPath || bufferSize <= length)
        return length + 1;
    memcpy(shortPath, longPath, (size_t)length + 1);
    return length;
}
