/*
 * configstore.h - stand-in for the VRS configuration store (the data behind the
 * Windows "KFXREGISTRY\Registry\..." configuration parameters and the ScannerConfig
 * settings). One store is shared by every native stand-in (DorvolinConfigIO,
 * ScannerConfig, later KAdminServices), so all programs see the same values.
 *
 * The store is a plain INI-like text file:
 *
 *     # VRS configuration store
 *     [KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\VirtualRescan]
 *     VRSLanguageID=0
 *     DefaultScanner=Acme FS-200
 *
 * - Path: environment variable VRS_CONFIG_STORE, default $HOME/.galtarix/VRSConfig.ini
 *   (the folder is created when the store is written).
 * - A section is a category path; sections and names match case-insensitively.
 * - A value is the rest of the line after the first '=' (names are trimmed, values are not).
 * - Lines starting with '#' or ';' are comments. Everything the store does not change
 *   (comments, other sections, order) is written back as it was.
 * - The file is read fresh on every call and written back whole (through a temporary
 *   file and rename) on every change, because other processes edit it too.
 */
#ifndef CONFIGSTORE_H
#define CONFIGSTORE_H

/* Results of the changing calls. */
#define CS_OK          0
#define CS_ABSENT      1   /* cs_delete / cs_delete_section: nothing to delete */
#define CS_EINVAL    (-2)  /* section, name or value cannot be stored (see cs_set) */
#define CS_EIO       (-1)  /* the file could not be read or written */

/* Full path of the store file (static buffer). */
const char *cs_path(void);

/* Value of name in section, malloc'd (caller frees), or NULL when absent. */
char *cs_get(const char *section, const char *name);

/* Sets name=value in section (section appended at the end when new).
 * CS_EINVAL when section is empty or holds a line break or ']' at its end, when name is
 * empty or holds '=', a line break or leading '[', '#', ';', or when value holds a line break. */
int cs_set(const char *section, const char *name, const char *value);

/* Removes name from section. CS_OK, CS_ABSENT or CS_EIO. */
int cs_delete(const char *section, const char *name);

/* Removes the section header and all its lines. CS_OK, CS_ABSENT or CS_EIO. */
int cs_delete_section(const char *section);

/* Calls fn(name, value, ctx) for each entry of section in file order; fn returns
 * non-zero to stop. Returns the number of entries visited (0 when the section is absent). */
typedef int (*cs_entry_fn)(const char *name, const char *value, void *ctx);
int cs_enum(const char *section, cs_entry_fn fn, void *ctx);

/* Calls fn(section, ctx) for each section header in file order whose name starts
 * (case-insensitively) with prefix; fn returns non-zero to stop. Returns the count visited. */
typedef int (*cs_section_fn)(const char *section, void *ctx);
int cs_enum_sections(const char *prefix, cs_section_fn fn, void *ctx);

#endif
