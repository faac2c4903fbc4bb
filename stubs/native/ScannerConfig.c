/*
 * ScannerConfig.c - stand-in for ScannerConfig.dll, the native side of the VRS scanner
 * configuration utility (callers: ScannerConfigUI ScannerData.cs, ConfigureScanner.cs,
 * Source_ConfigureSources.cs, SourceProperties.cs; ScannerConfigUtil
 * ScannerConfigLauncher.cs). All 25 ScannerConfig_* entry points the C# declares.
 *
 * Where the state lives (all persisted, so other programs and later runs see it):
 *
 * - The scanners the system knows: a device list file, env VRS_DEVICE_LIST, default
 *   $HOME/.galtarix/devicelist.txt. One scanner per line, '#' comments and blank lines
 *   ignored:
 *       Manufacturer|Scanner name|Driver|Certified(0/1)|Installed(0/1)|VrsSupportType(1..7)
 *   Lines that do not have these six fields, or a field longer than 99 characters (the
 *   C# buffers hold 100 bytes), are skipped. The pseudo scanner "File Import" (driver
 *   "disk.kpm", support type 7, built into the C# code as ScannerData.FileImport) is not
 *   in the list but is accepted wherever a scanner name is.
 *
 * - Everything else is in the shared VRS configuration store (configstore.c):
 *     [KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\VirtualRescan]
 *         DefaultScanner=<name>  DefaultScannerDriver=<driver>  VRSRunning=<0/1>
 *     [ScannerConfig\Sources\<scanner>]
 *         <source>=<type>,<widthAlign 0/1>,<alignOption 1/2>,<jpeg 0..100>,<tiffJpegStyle 0..2>
 *     [ScannerConfig\Scanners\<scanner>]
 *         DefaultSource=<source>
 *     [ScannerConfig\TwainSourceEnable]
 *         <driver>=<0/1>
 *   Scanner and source names match case-insensitively (as store sections and names do).
 *
 * Source types by VrsSupportType (as SourceProperties.AddAllApplicableSourceTypes offers them):
 *   1 -> 11,12,13,14   2 -> 21,22,23,24   3 -> 31,32   4 -> 12,14   5 -> 21,22   6 -> 13
 *   7 (File Import) -> 71,72
 */
#define _POSIX_C_SOURCE 200809L
#include "configstore.h"

#include <ctype.h>
#include <errno.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Results: 0 = success everywhere; -181 is the code the C# knows for "buffer too small". */
#define SC_OK                    0
#define SC_ERR_UNKNOWN_SCANNER   1   /* not in the device list and not "File Import" */
#define SC_ERR_DRIVER_NOT_INST   2   /* ConfigScanner: driver not installed, warning asked for */
#define SC_ERR_BAD_ARGUMENT      3   /* NULL/empty/unstorable argument or value out of range */
#define SC_ERR_NO_SUCH_SOURCE    4
#define SC_ERR_SOURCE_EXISTS     5
#define SC_ERR_NO_DEFAULT        6   /* no default scanner set */
#define SC_ERR_STORE             7   /* the configuration store could not be written */
#define SC_ERR_BAD_SOURCE_TYPE   8   /* type not applicable to the scanner's support type */
#define SC_ERR_BAD_RECORD        9   /* a stored value cannot be read */
#define SC_ERR_BUFFER_TOO_SMALL (-181)
#define SC_END_OF_LIST           1   /* GetDriverInfo: no more scanners */

#define VRS_CATEGORY    "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\VirtualRescan"
#define SOURCES_PREFIX  "ScannerConfig\\Sources\\"
#define SCANNERS_PREFIX "ScannerConfig\\Scanners\\"
#define TWAIN_SECTION   "ScannerConfig\\TwainSourceEnable"

#define FILE_IMPORT_NAME   "File Import"
#define FILE_IMPORT_DRIVER "disk.kpm"
#define FILE_IMPORT_MFR    "Galtarix"
#define FILE_IMPORT_TYPE   7
#define QC_LATER_SOURCE    "VRS QC Later"
#define SOURCE_NAME_MAX    78   /* SourceProperties.c_sourceNameMax */
#define FIELD_MAX          100  /* C# buffers: 100 bytes incl. the NUL */

/* Properties a new source gets. They are the ones the Source Properties dialog starts with
 * (no width alignment, option 1, JPEG quality 82, "Classic" TIFF/JPEG style 1): its
 * DoSourceCreation skips SetSourceProperties when the user kept exactly those. */
#define DEFAULT_WIDTH_ALIGN  0
#define DEFAULT_ALIGN_OPTION 1
#define DEFAULT_JPEG         82
#define DEFAULT_STYLE        1

/* ---- small helpers ------------------------------------------------------------------- */

static int ci_equal(const char *a, const char *b)
{
    for (; *a && *b; a++, b++)
        if (tolower((unsigned char)*a) != tolower((unsigned char)*b))
            return 0;
    return *a == *b;
}

/* Copies s into a caller buffer of size bytes (incl. the NUL). When it does not fit, the
 * buffer gets "" and the result is SC_ERR_BUFFER_TOO_SMALL. */
static int copy_out(char *buf, int size, const char *s)
{
    if (!buf || size <= 0)
        return SC_ERR_BAD_ARGUMENT;
    size_t len = strlen(s);
    if (len + 1 > (size_t)size) {
        buf[0] = '\0';
        return SC_ERR_BUFFER_TOO_SMALL;
    }
    memcpy(buf, s, len + 1);
    return SC_OK;
}

/* Copies as much of s as fits (used only for the enumeration, which cannot report an error
 * per field without ending the list). */
static void copy_truncated(char *buf, int size, const char *s)
{
    if (!buf || size <= 0)
        return;
    snprintf(buf, (size_t)size, "%s", s);
}

static int store_result(int cs)
{
    return cs == CS_OK || cs == CS_ABSENT ? SC_OK
         : cs == CS_EINVAL ? SC_ERR_BAD_ARGUMENT : SC_ERR_STORE;
}

static void section_of(char *buf, size_t size, const char *prefix, const char *scanner)
{
    snprintf(buf, size, "%s%s", prefix, scanner);
}

/* ---- the device list ------------------------------------------------------------------- */

typedef struct {
    char mfr[FIELD_MAX], name[FIELD_MAX], driver[FIELD_MAX];
    int certified, installed, type;
} Device;

static const char *device_list_path(void)
{
    static char path[4096];
    const char *env = getenv("VRS_DEVICE_LIST");
    if (env && *env)
        snprintf(path, sizeof path, "%s", env);
    else {
        const char *home = getenv("HOME");
        snprintf(path, sizeof path, "%s/.galtarix/devicelist.txt", home && *home ? home : ".");
    }
    return path;
}

/* Copies the trimmed text [s, e) into out; 0 when empty or too long. */
static int take_field(const char *s, const char *e, char *out)
{
    while (s < e && isspace((unsigned char)*s))
        s++;
    while (e > s && isspace((unsigned char)e[-1]))
        e--;
    if (e == s || e - s >= FIELD_MAX)
        return 0;
    memcpy(out, s, (size_t)(e - s));
    out[e - s] = '\0';
    return 1;
}

static int take_int(const char *s, const char *e, int lo, int hi, int *out)
{
    char text[FIELD_MAX], *end;
    if (!take_field(s, e, text))
        return 0;
    long n = strtol(text, &end, 10);
    if (*end != '\0' || n < lo || n > hi)
        return 0;
    *out = (int)n;
    return 1;
}

/* Parses one device list line; 0 for comments, blank and malformed lines. */
static int parse_device(const char *line, Device *d)
{
    const char *s = line;
    while (isspace((unsigned char)*s))
        s++;
    if (*s == '\0' || *s == '#')
        return 0;
    const char *f[7];   /* starts of the six fields, f[6] = end of line + 1 */
    int n = 0;
    f[n++] = s;
    for (const char *p = s; *p; p++)
        if (*p == '|') {
            if (n == 6)
                return 0;
            f[n++] = p + 1;
        }
    if (n != 6)
        return 0;
    f[6] = s + strlen(s) + 1;
    return take_field(f[0], f[1] - 1, d->mfr) && take_field(f[1], f[2] - 1, d->name) &&
           take_field(f[2], f[3] - 1, d->driver) && take_int(f[3], f[4] - 1, 0, 1, &d->certified) &&
           take_int(f[4], f[5] - 1, 0, 1, &d->installed) && take_int(f[5], f[6] - 1, 1, 7, &d->type);
}

/* Reads the device list fresh. Returns the count and a malloc'd array (NULL when empty);
 * a missing file is an empty list. */
static int load_devices(Device **out)
{
    *out = NULL;
    FILE *f = fopen(device_list_path(), "r");
    if (!f)
        return 0;
    Device *list = NULL;
    int n = 0, cap = 0;
    char line[2048];
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = '\0';
        Device d;
        if (!parse_device(line, &d))
            continue;
        if (n == cap) {
            cap = cap ? 2 * cap : 16;
            Device *p = realloc(list, (size_t)cap * sizeof *p);
            if (!p)
                break;
            list = p;
        }
        list[n++] = d;
    }
    fclose(f);
    *out = list;
    return n;
}

/* Finds a scanner by name (trimmed, case-insensitive) in the device list or as the built-in
 * "File Import". Returns 1 and fills d when found. */
static int find_scanner(const char *name, Device *d)
{
    char want[FIELD_MAX];
    if (!name || !take_field(name, name + strlen(name), want))
        return 0;
    if (ci_equal(want, FILE_IMPORT_NAME)) {
        snprintf(d->mfr, sizeof d->mfr, "%s", FILE_IMPORT_MFR);
        snprintf(d->name, sizeof d->name, "%s", FILE_IMPORT_NAME);
        snprintf(d->driver, sizeof d->driver, "%s", FILE_IMPORT_DRIVER);
        d->certified = d->installed = 1;
        d->type = FILE_IMPORT_TYPE;
        return 1;
    }
    Device *list;
    int n = load_devices(&list), found = 0;
    for (int i = 0; i < n && !found; i++)
        if (ci_equal(list[i].name, want)) {
            *d = list[i];
            found = 1;
        }
    free(list);
    return found;
}

/* ---- source types and records ---------------------------------------------------------- */

static const int *source_types(int support, int *count)
{
    static const int t1[] = {11, 12, 13, 14}, t2[] = {21, 22, 23, 24}, t3[] = {31, 32},
                     t4[] = {12, 14}, t5[] = {21, 22}, t6[] = {13}, t7[] = {71, 72};
    static const struct { const int *t; int n; } map[] = {
        {NULL, 0}, {t1, 4}, {t2, 4}, {t3, 2}, {t4, 2}, {t5, 2}, {t6, 1}, {t7, 2}};
    if (support < 1 || support > 7) {
        *count = 0;
        return NULL;
    }
    *count = map[support].n;
    return map[support].t;
}

static int type_applies(int support, int type)
{
    int n;
    const int *t = source_types(support, &n);
    for (int i = 0; i < n; i++)
        if (t[i] == type)
            return 1;
    return 0;
}

/* Short label of a source type, used in the names of the standard sources. */
static const char *type_label(int type)
{
    switch (type) {
    case 11: return "ISIS VRS AIPE";
    case 12: return "ISIS VRS";
    case 13: return "ISIS AIPE";
    case 14: return "ISIS";
    case 21: return "TWAIN VRS AIPE";
    case 22: return "TWAIN VRS";
    case 23: return "TWAIN AIPE";
    case 24: return "TWAIN";
    case 31: return "SCSI VRS AIPE";
    case 32: return "SCSI VRS";
    case 71: return "Import AIPE";
    case 72: return "Import";
    default: return "Source";
    }
}

typedef struct {
    int type, widthAlign, alignOption, jpeg, style;
} SourceProps;

static int parse_props(const char *text, SourceProps *p)
{
    char extra;
    return text && sscanf(text, " %d , %d , %d , %d , %d %c", &p->type, &p->widthAlign,
                          &p->alignOption, &p->jpeg, &p->style, &extra) == 5;
}

static int props_valid(int widthAlign, int alignOption, int jpeg, int style)
{
    return (widthAlign == 0 || widthAlign == 1) && (alignOption == 1 || alignOption == 2) &&
           jpeg >= 0 && jpeg <= 100 && style >= 0 && style <= 2;
}

static int write_props(const char *scanner, const char *source, const SourceProps *p)
{
    char sec[512], text[80];
    section_of(sec, sizeof sec, SOURCES_PREFIX, scanner);
    snprintf(text, sizeof text, "%d,%d,%d,%d,%d", p->type, p->widthAlign, p->alignOption,
             p->jpeg, p->style);
    return store_result(cs_set(sec, source, text));
}

/* A usable source name: not blank, no blanks around it, none of [ ] | = ; and no line
 * breaks (they would break the store or the ';'-separated lists), at most 78 characters. */
static int source_name_valid(const char *s)
{
    size_t n = s ? strlen(s) : 0;
    return n > 0 && n <= SOURCE_NAME_MAX && !isspace((unsigned char)s[0]) &&
           !isspace((unsigned char)s[n - 1]) && strpbrk(s, "[]|=;\r\n") == NULL;
}

/* The stored record of a source, malloc'd, or NULL. */
static char *get_record(const char *scanner, const char *source)
{
    char sec[512];
    section_of(sec, sizeof sec, SOURCES_PREFIX, scanner);
    return cs_get(sec, source);
}

static int source_exists(const char *scanner, const char *source)
{
    char *rec = get_record(scanner, source);
    free(rec);
    return rec != NULL;
}

/* The sources of a scanner in store order (records that cannot be read are left out). */
typedef struct {
    char **name;
    int *type;
    int n, cap;
} SourceList;

static int collect_source(const char *name, const char *value, void *ctx)
{
    SourceList *L = ctx;
    SourceProps p;
    if (!parse_props(value, &p))
        return 0;
    if (L->n == L->cap) {
        int cap = L->cap ? 2 * L->cap : 16;
        char **nm = realloc(L->name, (size_t)cap * sizeof *nm);
        if (nm)
            L->name = nm;
        int *ty = realloc(L->type, (size_t)cap * sizeof *ty);
        if (ty)
            L->type = ty;
        if (!nm || !ty)
            return 1;
        L->cap = cap;
    }
    if (!(L->name[L->n] = strdup(name)))
        return 1;
    L->type[L->n++] = p.type;
    return 0;
}

static void list_sources(const char *scanner, SourceList *L)
{
    char sec[512];
    memset(L, 0, sizeof *L);
    section_of(sec, sizeof sec, SOURCES_PREFIX, scanner);
    cs_enum(sec, collect_source, L);
}

static void free_sources(SourceList *L)
{
    for (int i = 0; i < L->n; i++)
        free(L->name[i]);
    free(L->name);
    free(L->type);
}

/* The scanner's default source if it is set and the source still exists, malloc'd, or NULL. */
static char *default_source(const char *scanner)
{
    char sec[512];
    section_of(sec, sizeof sec, SCANNERS_PREFIX, scanner);
    char *name = cs_get(sec, "DefaultSource");
    if (name && (!*name || !source_exists(scanner, name))) {
        free(name);
        name = NULL;
    }
    return name;
}

static int set_default_source(const char *scanner, const char *source)
{
    char sec[512];
    section_of(sec, sizeof sec, SCANNERS_PREFIX, scanner);
    return store_result(cs_set(sec, "DefaultSource", source));
}

/* Counts entries with cs_enum. */
static int count_entry(const char *name, const char *value, void *ctx)
{
    (void)name; (void)value; (void)ctx;
    return 0;
}

/* Drops the scanner's sections once they hold nothing. */
static void tidy_scanner_sections(const char *scanner)
{
    char sec[512];
    section_of(sec, sizeof sec, SOURCES_PREFIX, scanner);
    if (cs_enum(sec, count_entry, NULL) == 0)
        cs_delete_section(sec);
    section_of(sec, sizeof sec, SCANNERS_PREFIX, scanner);
    if (cs_enum(sec, count_entry, NULL) == 0)
        cs_delete_section(sec);
}

static int create_source(const Device *d, const char *source, int type)
{
    SourceProps p = {type, DEFAULT_WIDTH_ALIGN, DEFAULT_ALIGN_OPTION, DEFAULT_JPEG, DEFAULT_STYLE};
    return write_props(d->name, source, &p);
}

/* Name of a standard source: "<scanner> - <type label>", at most 78 characters, with the
 * characters a source name may not hold replaced by '-'. */
static void standard_source_name(char *out, size_t size, const char *scanner, int type)
{
    const char *label = type_label(type);
    int room = SOURCE_NAME_MAX - 3 - (int)strlen(label);
    char base[FIELD_MAX];
    snprintf(base, sizeof base, "%.*s", room, scanner);
    for (char *p = base; *p; p++)
        if (strchr("[]|=;", *p))
            *p = '-';
    size_t n = strlen(base);
    while (n > 0 && isspace((unsigned char)base[n - 1]))
        base[--n] = '\0';
    snprintf(out, size, "%s - %s", base, label);
}

static int create_standard_sources(const Device *d)
{
    int n;
    const int *types = source_types(d->type, &n);
    char first[FIELD_MAX] = "";
    for (int i = 0; i < n; i++) {
        char name[FIELD_MAX];
        standard_source_name(name, sizeof name, d->name, types[i]);
        if (i == 0)
            snprintf(first, sizeof first, "%s", name);
        if (source_exists(d->name, name))
            continue;
        int rc = create_source(d, name, types[i]);
        if (rc != SC_OK)
            return rc;
    }
    char *def = default_source(d->name);
    int rc = SC_OK;
    if (!def && *first)
        rc = set_default_source(d->name, first);
    free(def);
    return rc;
}

/* ---- entry points: library and device list -------------------------------------------- */

static Device *g_devices;   /* snapshot being enumerated by GetDriverInfo */
static int g_count, g_next, g_loaded;

static void reload_devices(void)
{
    free(g_devices);
    g_count = load_devices(&g_devices);
    g_next = 0;
    g_loaded = 1;
}

int ScannerConfig_Open(void)
{
    return SC_OK;
}

int ScannerConfig_Close(void)
{
    free(g_devices);
    g_devices = NULL;
    g_count = g_next = g_loaded = 0;
    return SC_OK;
}

/* Re-reads the device list (a missing file is an empty list). */
int ScannerConfig_UpdateScannerList(void)
{
    reload_devices();
    return SC_OK;
}

/* Enumerates the device list: bFirst restarts. 0 = an item was returned,
 * SC_END_OF_LIST = no more. Text that does not fit a buffer is cut short. */
int ScannerConfig_GetDriverInfo(int bFirst, char *driver, int cbDriver, char *mfr, int cbMfr,
                                char *name, int cbName, int *installed, int *certified,
                                int *vrsSupportType)
{
    if (bFirst) {
        if (!g_loaded)
            reload_devices();
        g_next = 0;
    }
    const Device *d = g_next < g_count ? &g_devices[g_next++] : NULL;
    copy_truncated(driver, cbDriver, d ? d->driver : "");
    copy_truncated(mfr, cbMfr, d ? d->mfr : "");
    copy_truncated(name, cbName, d ? d->name : "");
    if (installed)
        *installed = d ? d->installed : 0;
    if (certified)
        *certified = d ? d->certified : 0;
    if (vrsSupportType)
        *vrsSupportType = d ? d->type : 0;
    return d ? SC_OK : SC_END_OF_LIST;
}

/* The stand-in has no separate certified list: "a certified list exists" means the device
 * list holds at least one certified scanner (1), else 0. */
int ScannerConfig_CertifiedListExists(void)
{
    Device *list;
    int n = load_devices(&list), found = 0;
    for (int i = 0; i < n && !found; i++)
        found = list[i].certified;
    free(list);
    return found ? 1 : 0;
}

/* 0 = VRS not running, 1 = running, 2 = cannot tell (the stored value is not a number).
 * Read from VRSRunning in the VirtualRescan category; absent = not running. */
int ScannerConfig_VRSRunning(void)
{
    char *v = cs_get(VRS_CATEGORY, "VRSRunning");
    if (!v)
        return 0;
    char *end;
    long n = strtol(v, &end, 10);
    while (isspace((unsigned char)*end))
        end++;
    int rc = (end == v || *end) ? 2 : n != 0;
    free(v);
    return rc;
}

/* ---- entry points: default scanner ----------------------------------------------------- */

/*
 * Makes the first of the '|'-separated names that is a known scanner the system default
 * scanner (DefaultScanner / DefaultScannerDriver in the VirtualRescan category). The driver
 * written is driverName, or the scanner's own driver when driverName is empty.
 * icDefault selects, on Windows, the INI config file (0), the VRS config registry (1) or the
 * RSC workflow file (2); the stand-in has one store, so all three write the same place.
 * bSilent: the stand-in never shows pop-ups, so it changes nothing.
 * Results: 0, SC_ERR_UNKNOWN_SCANNER when no name is known, SC_ERR_DRIVER_NOT_INST when the
 * scanner's driver is not installed and warnDriverNotInstalled == 1 (nothing is set then).
 */
static int config_scanner(const char *names, const char *driverName, int icDefault,
                          int warnDriverNotInstalled)
{
    if (!names || icDefault < 0 || icDefault > 2)
        return SC_ERR_BAD_ARGUMENT;
    Device d;
    int found = 0;
    const char *s = names;
    while (!found) {
        const char *bar = strchr(s, '|');
        size_t len = bar ? (size_t)(bar - s) : strlen(s);
        char one[FIELD_MAX];
        if (len < sizeof one) {
            memcpy(one, s, len);
            one[len] = '\0';
            found = find_scanner(one, &d);
        }
        if (!bar)
            break;
        s = bar + 1;
    }
    if (!found)
        return SC_ERR_UNKNOWN_SCANNER;
    if (!d.installed && warnDriverNotInstalled == 1)
        return SC_ERR_DRIVER_NOT_INST;
    const char *driver = driverName && *driverName ? driverName : d.driver;
    int rc = store_result(cs_set(VRS_CATEGORY, "DefaultScanner", d.name));
    if (rc == SC_OK)
        rc = store_result(cs_set(VRS_CATEGORY, "DefaultScannerDriver", driver));
    return rc;
}

int ScannerConfig_ConfigScanner(const char *scannerName, const char *driverName, int icDefault,
                                int warnDriverNotInstalled, int bSilent)
{
    (void)bSilent;
    return config_scanner(scannerName, driverName, icDefault, warnDriverNotInstalled);
}

/* Same as ConfigScanner. */
int ScannerConfig_ConfigScanner_ForAscent(const char *scannerName, const char *driverName,
                                          int icDefault, int warnDriverNotInstalled, int bSilent)
{
    (void)bSilent;
    return config_scanner(scannerName, driverName, icDefault, warnDriverNotInstalled);
}

/* Clears the default scanner (0 also when none was set). */
int ScannerConfig_ResetDefaultScanner(void)
{
    int rc = store_result(cs_delete(VRS_CATEGORY, "DefaultScanner"));
    if (rc == SC_OK)
        rc = store_result(cs_delete(VRS_CATEGORY, "DefaultScannerDriver"));
    return rc;
}

/* 0 and the name when a default scanner is set, SC_ERR_NO_DEFAULT (and "") when none. */
int ScannerConfig_GetDefaultScanner(char *name, int size)
{
    char *v = cs_get(VRS_CATEGORY, "DefaultScanner");
    int rc;
    if (!v || !*v) {
        rc = copy_out(name, size, "");
        if (rc == SC_OK)
            rc = SC_ERR_NO_DEFAULT;
    } else
        rc = copy_out(name, size, v);
    free(v);
    return rc;
}

/* ---- entry points: sources ------------------------------------------------------------- */

/* 1 when the scanner has at least one source, else 0. */
int ScannerConfig_DeviceHasSources(const char *deviceName)
{
    if (!deviceName)
        return 0;
    SourceList L;
    list_sources(deviceName, &L);
    int has = L.n > 0;
    free_sources(&L);
    return has ? 1 : 0;
}

/*
 * The scanner's sources: names ';'-separated in store order, and their types (decimal)
 * ';'-separated in the same order, e.g. "A - ISIS VRS;Color" and "12;13"; both "" when
 * there are none. When the entries do not all fit both buffers, only the leading entries
 * that fit are returned (the two lists still pair up) and the result is -181.
 */
int ScannerConfig_GetScannerSources(const char *scannerName, char *names, int cbNames,
                                    char *types, int cbTypes)
{
    if (!scannerName || !names || cbNames <= 0 || !types || cbTypes <= 0)
        return SC_ERR_BAD_ARGUMENT;
    names[0] = types[0] = '\0';
    SourceList L;
    list_sources(scannerName, &L);
    size_t nlen = 0, tlen = 0;
    int rc = SC_OK;
    for (int i = 0; i < L.n; i++) {
        char type[16];
        snprintf(type, sizeof type, "%s%d", i ? ";" : "", L.type[i]);
        size_t add = strlen(L.name[i]) + (i ? 1 : 0);
        if (nlen + add + 1 > (size_t)cbNames || tlen + strlen(type) + 1 > (size_t)cbTypes) {
            rc = SC_ERR_BUFFER_TOO_SMALL;
            break;
        }
        snprintf(names + nlen, (size_t)cbNames - nlen, "%s%s", i ? ";" : "", L.name[i]);
        snprintf(types + tlen, (size_t)cbTypes - tlen, "%s", type);
        nlen += add;
        tlen += strlen(type);
    }
    free_sources(&L);
    return rc;
}

/* 0 and the default source, or 0 and "" when the scanner has none (the callers take an
 * empty name to mean "no default yet"). -181 when it does not fit. */
int ScannerConfig_GetScannerDefaultSource(const char *scannerName, char *source, int size)
{
    if (!scannerName)
        return SC_ERR_BAD_ARGUMENT;
    char *def = default_source(scannerName);
    int rc = copy_out(source, size, def ? def : "");
    free(def);
    return rc;
}

/* Makes an existing source the scanner's default (stored under the source's own spelling). */
int ScannerConfig_SetScannerDefaultSource(const char *scannerName, const char *sourceName)
{
    if (!scannerName || !sourceName || !*sourceName)
        return SC_ERR_BAD_ARGUMENT;
    SourceList L;
    list_sources(scannerName, &L);
    int rc = SC_ERR_NO_SUCH_SOURCE;
    for (int i = 0; i < L.n; i++)
        if (ci_equal(L.name[i], sourceName)) {
            rc = set_default_source(scannerName, L.name[i]);
            break;
        }
    free_sources(&L);
    return rc;
}

/* Deletes a source; when it was the default, the scanner is left without a default (the
 * Configure Sources dialog then picks a new one itself). */
int ScannerConfig_DeleteSource(const char *scannerName, const char *sourceName)
{
    if (!scannerName || !sourceName || !*sourceName)
        return SC_ERR_BAD_ARGUMENT;
    char *def = default_source(scannerName);
    char sec[512];
    section_of(sec, sizeof sec, SOURCES_PREFIX, scannerName);
    int cs = cs_delete(sec, sourceName);
    int rc = cs == CS_ABSENT ? SC_ERR_NO_SUCH_SOURCE : store_result(cs);
    if (rc == SC_OK && def && ci_equal(def, sourceName)) {
        section_of(sec, sizeof sec, SCANNERS_PREFIX, scannerName);
        rc = store_result(cs_delete(sec, "DefaultSource"));
    }
    free(def);
    if (rc == SC_OK)
        tidy_scanner_sections(scannerName);
    return rc;
}

/* Creates a source with the default properties. The type must be one the scanner's support
 * type offers. driverName and certified are not needed: the scanner's type comes from the
 * device list, and the record holds only type and properties. */
int ScannerConfig_CreateSource(const char *scannerName, const char *sourceName,
                               const char *driverName, int sourceType, int certified)
{
    (void)driverName;
    (void)certified;
    if (!scannerName || !source_name_valid(sourceName))
        return SC_ERR_BAD_ARGUMENT;
    Device d;
    if (!find_scanner(scannerName, &d))
        return SC_ERR_UNKNOWN_SCANNER;
    if (!type_applies(d.type, sourceType))
        return SC_ERR_BAD_SOURCE_TYPE;
    if (source_exists(d.name, sourceName))
        return SC_ERR_SOURCE_EXISTS;
    return create_source(&d, sourceName, sourceType);
}

/* Creates one source per source type of the scanner's support type, named
 * "<scanner> - <type label>" (e.g. "Acme FS-200 - ISIS VRS"), skipping the ones that exist.
 * If the scanner has no default source, the first standard source becomes it. */
int ScannerConfig_CreateStandardSources(const char *scannerName, const char *driverName)
{
    (void)driverName;
    Device d;
    if (!scannerName)
        return SC_ERR_BAD_ARGUMENT;
    if (!find_scanner(scannerName, &d))
        return SC_ERR_UNKNOWN_SCANNER;
    return create_standard_sources(&d);
}

/* Removes all the scanner's sources and its default source, creates its standard sources
 * again (the first becomes the default) and clears the TWAIN flag of its driver (driverName,
 * or the scanner's own driver when empty). */
int ScannerConfig_RestoreDefaults(const char *scannerName, const char *driverName)
{
    Device d;
    if (!scannerName)
        return SC_ERR_BAD_ARGUMENT;
    if (!find_scanner(scannerName, &d))
        return SC_ERR_UNKNOWN_SCANNER;
    char sec[512];
    section_of(sec, sizeof sec, SOURCES_PREFIX, d.name);
    int rc = store_result(cs_delete_section(sec));
    section_of(sec, sizeof sec, SCANNERS_PREFIX, d.name);
    if (rc == SC_OK)
        rc = store_result(cs_delete_section(sec));
    if (rc == SC_OK)
        rc = create_standard_sources(&d);
    if (rc == SC_OK)
        rc = store_result(cs_delete(TWAIN_SECTION, driverName && *driverName ? driverName : d.driver));
    if (rc == SC_OK && cs_enum(TWAIN_SECTION, count_entry, NULL) == 0)
        cs_delete_section(TWAIN_SECTION);
    return rc;
}

/* Creates the reserved source "VRS QC Later" on the default scanner, with the first source
 * type of its support type (0 also when it is already there). */
int ScannerConfig_CreateQCLaterSource(void)
{
    char *scanner = cs_get(VRS_CATEGORY, "DefaultScanner");
    Device d;
    int rc;
    if (!scanner || !*scanner)
        rc = SC_ERR_NO_DEFAULT;
    else if (!find_scanner(scanner, &d))
        rc = SC_ERR_UNKNOWN_SCANNER;
    else if (source_exists(d.name, QC_LATER_SOURCE))
        rc = SC_OK;
    else {
        int n;
        const int *types = source_types(d.type, &n);
        rc = create_source(&d, QC_LATER_SOURCE, types[0]);
    }
    free(scanner);
    return rc;
}

/* Sets the properties of an existing source (its type stays). */
int ScannerConfig_SetSourceProperties(const char *scannerName, const char *sourceName,
                                      int enableWidthAlignment, int alignmentOption,
                                      int jpegCompression, int tiffJpegStyle)
{
    if (!scannerName || !sourceName ||
        !props_valid(enableWidthAlignment, alignmentOption, jpegCompression, tiffJpegStyle))
        return SC_ERR_BAD_ARGUMENT;
    char *rec = get_record(scannerName, sourceName);
    SourceProps p;
    int rc = !rec ? SC_ERR_NO_SUCH_SOURCE : !parse_props(rec, &p) ? SC_ERR_BAD_RECORD : SC_OK;
    free(rec);
    if (rc != SC_OK)
        return rc;
    p.widthAlign = enableWidthAlignment;
    p.alignOption = alignmentOption;
    p.jpeg = jpegCompression;
    p.style = tiffJpegStyle;
    return write_props(scannerName, sourceName, &p);
}

/* Reads type and properties of a source (all 0 when it cannot). */
int ScannerConfig_GetSourceProperties(const char *scannerName, const char *sourceName,
                                      int *sourceType, int *enableWidthAlignment,
                                      int *alignmentOption, int *jpegCompression,
                                      int *tiffJpegStyle)
{
    SourceProps p = {0, 0, 0, 0, 0};
    int rc = SC_ERR_BAD_ARGUMENT;
    if (scannerName && sourceName) {
        char *rec = get_record(scannerName, sourceName);
        rc = !rec ? SC_ERR_NO_SUCH_SOURCE : !parse_props(rec, &p) ? SC_ERR_BAD_RECORD : SC_OK;
        if (rc != SC_OK)
            memset(&p, 0, sizeof p);
        free(rec);
    }
    if (sourceType) *sourceType = p.type;
    if (enableWidthAlignment) *enableWidthAlignment = p.widthAlign;
    if (alignmentOption) *alignmentOption = p.alignOption;
    if (jpegCompression) *jpegCompression = p.jpeg;
    if (tiffJpegStyle) *tiffJpegStyle = p.style;
    return rc;
}

/* The "show the TWAIN source UI" flag, kept per driver (0/1). */
int ScannerConfig_SetSourceProperty_TwainSourceEnable(const char *driverName, int twainUIenabled)
{
    if (!driverName || !*driverName)
        return SC_ERR_BAD_ARGUMENT;
    return store_result(cs_set(TWAIN_SECTION, driverName, twainUIenabled ? "1" : "0"));
}

/* Absent = 0. */
int ScannerConfig_GetSourceProperty_TwainSourceEnable(const char *driverName, int *twainUIenabled)
{
    if (twainUIenabled)
        *twainUIenabled = 0;
    if (!driverName || !*driverName || !twainUIenabled)
        return SC_ERR_BAD_ARGUMENT;
    char *v = cs_get(TWAIN_SECTION, driverName);
    int rc = SC_OK;
    if (v) {
        char *end;
        long n = strtol(v, &end, 10);
        if (end == v || *end)
            rc = SC_ERR_BAD_RECORD;
        else
            *twainUIenabled = n != 0;
    }
    free(v);
    return rc;
}

/* Looks for a source of this name on every scanner that has sources. */
typedef struct {
    const char *source;
    char owner[FIELD_MAX];
    int found;
} SourceSearch;

static int search_section(const char *section, void *ctx)
{
    SourceSearch *s = ctx;
    const char *scanner = section + strlen(SOURCES_PREFIX);
    if (*scanner && source_exists(scanner, s->source)) {
        snprintf(s->owner, sizeof s->owner, "%s", scanner);
        s->found = 1;
    }
    return s->found;
}

/* 1 and the owning scanner's name when some scanner has a source of this name (the name is
 * left "" when it does not fit), else 0 and "". */
int ScannerConfig_SourceExists(const char *sourceName, char *deviceName, int deviceNameLen)
{
    SourceSearch s = {sourceName, "", 0};
    if (sourceName && *sourceName)
        cs_enum_sections(SOURCES_PREFIX, search_section, &s);
    if (deviceName && deviceNameLen > 0)
        copy_out(deviceName, deviceNameLen, s.owner);
    return s.found;
}

/* Declared by ConfigureScanner.cs but never called: no component installers here, so 0 and "". */
int ScannerConfig_ComponentInstallExists(const char *scannerName, char *compInstallName,
                                         int compInstallNameLen)
{
    (void)scannerName;
    if (compInstallName && compInstallNameLen > 0)
        compInstallName[0] = '\0';
    return 0;
}
