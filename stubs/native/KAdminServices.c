/*
 * KAdminServices.c - stand-in for KAdminServices.dll, the VRS administration services, for the
 * one entry point the scan console imports (its MainForm.cs, called from MainForm.FormEvents Shown):
 *
 *     void KAdminServics_GetScannerID(char *id)      (the export is spelled "Servics")
 *
 * It answers the scanner the console is to scan with: the default scanner set by the
 * ScannerConfig utility (ScannerConfig_SetDefault... in ScannerConfig.c), read from the shared
 * VRS configuration store (configstore.c):
 *     [KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\VirtualRescan]
 *     DefaultScanner=<name>
 * "" when no default scanner is set (the console then closes itself, as its code says).
 *
 * The caller passes only a buffer (a StringBuilder), no size: at most 99 bytes of the name and
 * the NUL are written (100 bytes), so a StringBuilder of capacity 100 or more is always enough.
 * A longer name is cut at 99 bytes, at a UTF-8 character boundary. Device list names hold at
 * most 99 bytes (ScannerConfig skips longer ones), so no real scanner name is ever cut.
 */
#include "configstore.h"

#include <stdlib.h>
#include <string.h>

#define VRS_CATEGORY "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\VirtualRescan"
#define ID_MAX       99   /* bytes of the name, without the NUL */

void KAdminServics_GetScannerID(char *id)
{
    if (!id)
        return;
    char *name = cs_get(VRS_CATEGORY, "DefaultScanner");
    size_t length = name ? strlen(name) : 0;
    if (length > ID_MAX) {
        length = ID_MAX;
        /* do not end inside a multi-byte character: back off over continuation bytes */
        while (length > 0 && ((unsigned char)name[length] & 0xC0) == 0x80)
            length--;
    }
    if (length)
        memcpy(id, name, length);
    id[length] = '\0';
    free(name);
}
