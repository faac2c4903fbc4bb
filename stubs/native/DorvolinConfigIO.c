/*
 * DorvolinConfigIO.c - stand-in for DorvolinConfigIO.dll, the VRS configuration
 * parameter reader/writer (KCIO_* entry points) used by the administration console
 * (VRSRepositoryUtilities.cs, UserControlDeviceHealth.cs) and, through a managed
 * wrapper, by the scanner configuration utility. Category paths such as
 * "KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\VirtualRescan" are sections
 * of the shared VRS configuration store (configstore.c).
 */
#include "configstore.h"

#include <errno.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Status codes (0 = success everywhere). */
#define KCIO_OK               0
#define KCIO_NOT_FOUND        1  /* no such parameter and no default given */
#define KCIO_BUFFER_TOO_SMALL 2  /* *size is set to the size needed (incl. the NUL) */
#define KCIO_BAD_ARGUMENT     3  /* NULL category/name/size/value pointer, or not storable */
#define KCIO_BAD_VALUE        4  /* stored value is not a whole number in int range */
#define KCIO_STORE_ERROR      5  /* the store file could not be written */

/*
 * Copies the string parameter into value (capacity *size bytes incl. the NUL).
 * With value == NULL only *size is set to the size needed (strlen + 1), so callers
 * can ask first and then call again with a buffer of that size. When the parameter is
 * absent, defaultValue is used if given.
 */
int KCIO_GetConfigParamStr(const char *category, const char *name, char *value,
                           int *size, const char *defaultValue)
{
    if (!category || !name || !size)
        return KCIO_BAD_ARGUMENT;
    char *stored = cs_get(category, name);
    const char *result = stored ? stored : defaultValue;
    if (!result)
        return KCIO_NOT_FOUND;

    int rc = KCIO_OK;
    size_t need = strlen(result) + 1;
    if (need > INT_MAX)
        rc = KCIO_BAD_VALUE;
    else if (!value)
        *size = (int)need;
    else if (*size < 0 || (size_t)*size < need) {
        *size = (int)need;
        rc = KCIO_BUFFER_TOO_SMALL;
    } else
        memcpy(value, result, need);
    free(stored);
    return rc;
}

/*
 * Reads an int parameter. defaultValue may be NULL ("no default", the callers pass
 * IntPtr.Zero). Absent: *value = *defaultValue and 0, or *value = 0 and KCIO_NOT_FOUND.
 * Not a number: *value = the default (or 0) and KCIO_BAD_VALUE.
 */
int KCIO_GetConfigParamInt(const char *category, const char *name, int *value,
                           const int *defaultValue)
{
    if (!value)
        return KCIO_BAD_ARGUMENT;
    *value = defaultValue ? *defaultValue : 0;
    if (!category || !name)
        return KCIO_BAD_ARGUMENT;
    char *stored = cs_get(category, name);
    if (!stored)
        return defaultValue ? KCIO_OK : KCIO_NOT_FOUND;

    char *end;
    errno = 0;
    long n = strtol(stored, &end, 10);
    while (*end == ' ' || *end == '\t')
        end++;
    int rc = KCIO_OK;
    if (end == stored || *end != '\0' || errno == ERANGE || n < INT_MIN || n > INT_MAX)
        rc = KCIO_BAD_VALUE;
    else
        *value = (int)n;
    free(stored);
    return rc;
}

static int store_result(int cs)
{
    return cs == CS_OK ? KCIO_OK : cs == CS_EINVAL ? KCIO_BAD_ARGUMENT : KCIO_STORE_ERROR;
}

/* Writes a string parameter (NULL value is stored as the empty string). */
int KCIO_SetConfigParamStr(const char *category, const char *name, const char *value)
{
    return store_result(cs_set(category, name, value ? value : ""));
}

/* Writes an int parameter as decimal text. */
int KCIO_SetConfigParamInt(const char *category, const char *name, int value)
{
    char text[16];
    snprintf(text, sizeof text, "%d", value);
    return store_result(cs_set(category, name, text));
}
