/*
 * configstore.c - stand-in for the VRS configuration store shared by the native
 * stand-ins (DorvolinConfigIO, ScannerConfig, KAdminServices). See configstore.h for
 * the file format, path and rules.
 */
#define _POSIX_C_SOURCE 200809L
#include "configstore.h"

#include <ctype.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define CS_TITLE "# VRS configuration store"

/* ---- the file as an array of lines ------------------------------------------------ */

typedef struct {
    char **line;
    int n, cap;
} Lines;

static void lines_free(Lines *L)
{
    for (int i = 0; i < L->n; i++)
        free(L->line[i]);
    free(L->line);
    L->line = NULL;
    L->n = L->cap = 0;
}

/* Inserts a copy of text (len bytes) at position at. Returns 0 or -1 when out of memory. */
static int lines_insert(Lines *L, int at, const char *text, size_t len)
{
    if (L->n == L->cap) {
        int cap = L->cap ? 2 * L->cap : 32;
        char **p = realloc(L->line, (size_t)cap * sizeof *p);
        if (!p)
            return -1;
        L->line = p;
        L->cap = cap;
    }
    char *s = malloc(len + 1);
    if (!s)
        return -1;
    memcpy(s, text, len);
    s[len] = '\0';
    memmove(L->line + at + 1, L->line + at, (size_t)(L->n - at) * sizeof *L->line);
    L->line[at] = s;
    L->n++;
    return 0;
}

static void lines_remove(Lines *L, int from, int to) /* removes [from, to) */
{
    for (int i = from; i < to; i++)
        free(L->line[i]);
    memmove(L->line + from, L->line + to, (size_t)(L->n - to) * sizeof *L->line);
    L->n -= to - from;
}

const char *cs_path(void)
{
    static char path[4096];
    const char *env = getenv("VRS_CONFIG_STORE");
    if (env && *env)
        snprintf(path, sizeof path, "%s", env);
    else {
        const char *home = getenv("HOME");
        snprintf(path, sizeof path, "%s/.galtarix/VRSConfig.ini", home && *home ? home : ".");
    }
    return path;
}

/* Reads the store. A missing file is an empty store. Returns 0 or CS_EIO. */
static int load(Lines *L)
{
    L->line = NULL;
    L->n = L->cap = 0;
    FILE *f = fopen(cs_path(), "rb");
    if (!f)
        return errno == ENOENT ? 0 : CS_EIO;
    char *buf = NULL;
    size_t bufcap = 0;
    ssize_t len;
    int rc = 0;
    while ((len = getline(&buf, &bufcap, f)) >= 0) {
        while (len > 0 && (buf[len - 1] == '\n' || buf[len - 1] == '\r'))
            len--;
        if (lines_insert(L, L->n, buf, (size_t)len) != 0) {
            rc = CS_EIO;
            break;
        }
    }
    if (ferror(f))
        rc = CS_EIO;
    free(buf);
    fclose(f);
    if (rc)
        lines_free(L);
    return rc;
}

/* Creates every missing folder above path (mkdir -p of its parent). */
static void make_parent_dirs(const char *path)
{
    char dir[4096];
    snprintf(dir, sizeof dir, "%s", path);
    char *slash = strrchr(dir, '/');
    if (!slash || slash == dir)
        return;
    *slash = '\0';
    for (char *p = dir + 1; *p; p++) {
        if (*p == '/') {
            *p = '\0';
            mkdir(dir, 0777);
            *p = '/';
        }
    }
    mkdir(dir, 0777);
}

/* Writes the whole store through a temporary file, so readers never see half a file. */
static int save(const Lines *L)
{
    const char *path = cs_path();
    char tmp[4200];
    snprintf(tmp, sizeof tmp, "%s.%ld.tmp", path, (long)getpid());
    make_parent_dirs(path);
    FILE *f = fopen(tmp, "wb");
    if (!f)
        return CS_EIO;
    for (int i = 0; i < L->n; i++)
        fprintf(f, "%s\n", L->line[i]);
    if (fclose(f) != 0 || rename(tmp, path) != 0) {
        remove(tmp);
        return CS_EIO;
    }
    return 0;
}

/* ---- parsing single lines ---------------------------------------------------------- */

static int ci_equal(const char *a, size_t alen, const char *b, size_t blen)
{
    if (alen != blen)
        return 0;
    for (size_t i = 0; i < alen; i++)
        if (tolower((unsigned char)a[i]) != tolower((unsigned char)b[i]))
            return 0;
    return 1;
}

/* Trims blanks around [*s, *s + *len). */
static void trim(const char **s, size_t *len)
{
    while (*len > 0 && isspace((unsigned char)**s)) {
        (*s)++;
        (*len)--;
    }
    while (*len > 0 && isspace((unsigned char)(*s)[*len - 1]))
        (*len)--;
}

/* If line is "[section]", sets the trimmed section text and returns 1. */
static int header_of(const char *line, const char **name, size_t *len)
{
    const char *s = line;
    size_t n = strlen(line);
    trim(&s, &n);
    if (n < 2 || s[0] != '[' || s[n - 1] != ']')
        return 0;
    *name = s + 1;
    *len = n - 2;
    trim(name, len);
    return 1;
}

/* If line is "name=value" (not a comment, not a header), sets the trimmed name and
 * the value (rest of the line after the first '=') and returns 1. */
static int entry_of(const char *line, const char **name, size_t *len, const char **value)
{
    const char *s = line;
    while (isspace((unsigned char)*s))
        s++;
    if (*s == '#' || *s == ';' || *s == '[')
        return 0;
    const char *eq = strchr(s, '=');
    if (!eq)
        return 0;
    *name = s;
    *len = (size_t)(eq - s);
    trim(name, len);
    if (*len == 0)
        return 0;
    *value = eq + 1;
    return 1;
}

/* Finds the section: returns the header index and sets *end to the index of the next
 * header (or L->n), or returns -1. */
static int find_section(const Lines *L, const char *section, int *end)
{
    const char *sec = section;
    size_t seclen = strlen(section);
    trim(&sec, &seclen);
    for (int i = 0; i < L->n; i++) {
        const char *h;
        size_t hlen;
        if (header_of(L->line[i], &h, &hlen) && ci_equal(h, hlen, sec, seclen)) {
            int j = i + 1;
            while (j < L->n && !header_of(L->line[j], &h, &hlen))
                j++;
            *end = j;
            return i;
        }
    }
    return -1;
}

/* Index of name's line within the section lines (from, to), or -1. */
static int find_entry(const Lines *L, int from, int to, const char *name, const char **value)
{
    const char *want = name;
    size_t wantlen = strlen(name);
    trim(&want, &wantlen);
    for (int i = from; i < to; i++) {
        const char *nm, *val;
        size_t nmlen;
        if (entry_of(L->line[i], &nm, &nmlen, &val) && ci_equal(nm, nmlen, want, wantlen)) {
            if (value)
                *value = val;
            return i;
        }
    }
    return -1;
}

/* ---- public calls -------------------------------------------------------------------- */

char *cs_get(const char *section, const char *name)
{
    if (!section || !name)
        return NULL;
    Lines L;
    if (load(&L) != 0)
        return NULL;
    char *result = NULL;
    int end, h = find_section(&L, section, &end);
    const char *value;
    if (h >= 0 && find_entry(&L, h + 1, end, name, &value) >= 0)
        result = strdup(value);
    lines_free(&L);
    return result;
}

static int has_line_break(const char *s)
{
    return strchr(s, '\n') != NULL || strchr(s, '\r') != NULL;
}

int cs_set(const char *section, const char *name, const char *value)
{
    if (!section || !name)
        return CS_EINVAL;
    if (!value)
        value = "";
    const char *sec = section, *nm = name;
    size_t seclen = strlen(section), nmlen = strlen(name);
    trim(&sec, &seclen);
    trim(&nm, &nmlen);
    if (seclen == 0 || sec[seclen - 1] == ']' || has_line_break(section) ||
        nmlen == 0 || strchr(name, '=') || has_line_break(name) ||
        nm[0] == '[' || nm[0] == '#' || nm[0] == ';' || has_line_break(value))
        return CS_EINVAL;

    Lines L;
    if (load(&L) != 0)
        return CS_EIO;

    size_t len = nmlen + 1 + strlen(value);
    char *text = malloc(len + 1);
    if (!text) {
        lines_free(&L);
        return CS_EIO;
    }
    snprintf(text, len + 1, "%.*s=%s", (int)nmlen, nm, value);

    int rc = 0, end, h = find_section(&L, section, &end);
    if (h < 0) {
        /* New section at the end, after a blank line; a new store gets a title comment. */
        char header[4200];
        snprintf(header, sizeof header, "[%.*s]", (int)seclen, sec);
        if (L.n == 0)
            rc |= lines_insert(&L, L.n, CS_TITLE, strlen(CS_TITLE));
        else if (L.line[L.n - 1][0] != '\0')
            rc |= lines_insert(&L, L.n, "", 0);
        rc |= lines_insert(&L, L.n, header, strlen(header));
        rc |= lines_insert(&L, L.n, text, len);
    } else {
        int i = find_entry(&L, h + 1, end, name, NULL);
        if (i >= 0) {
            /* Replace the value, keeping the name as the file spells it. */
            const char *old, *oldval;
            size_t oldlen;
            entry_of(L.line[i], &old, &oldlen, &oldval);
            snprintf(text, len + 1, "%.*s=%s", (int)oldlen, old, value);
            free(L.line[i]);
            L.line[i] = text;
            text = NULL;
        } else {
            /* After the section's last non-blank line, so blank separators stay below it. */
            int at = end;
            while (at > h + 1 && L.line[at - 1][0] == '\0')
                at--;
            rc |= lines_insert(&L, at, text, len);
        }
    }
    free(text);
    if (rc == 0)
        rc = save(&L);
    else
        rc = CS_EIO;
    lines_free(&L);
    return rc;
}

int cs_delete(const char *section, const char *name)
{
    if (!section || !name)
        return CS_ABSENT;
    Lines L;
    if (load(&L) != 0)
        return CS_EIO;
    int rc = CS_ABSENT, end, h = find_section(&L, section, &end);
    if (h >= 0) {
        int i;
        while ((i = find_entry(&L, h + 1, end, name, NULL)) >= 0) {
            lines_remove(&L, i, i + 1);
            end--;
            rc = CS_OK;
        }
    }
    if (rc == CS_OK)
        rc = save(&L);
    lines_free(&L);
    return rc;
}

int cs_delete_section(const char *section)
{
    if (!section)
        return CS_ABSENT;
    Lines L;
    if (load(&L) != 0)
        return CS_EIO;
    int rc = CS_ABSENT, end, h;
    while ((h = find_section(&L, section, &end)) >= 0) {
        /* Keep the blank lines that separate it from the next section. */
        while (end > h + 1 && L.line[end - 1][0] == '\0')
            end--;
        /* ... but drop the blank line in front of it, if any. */
        if (h > 0 && L.line[h - 1][0] == '\0')
            h--;
        lines_remove(&L, h, end);
        rc = CS_OK;
    }
    if (rc == CS_OK)
        rc = save(&L);
    lines_free(&L);
    return rc;
}

int cs_enum(const char *section, cs_entry_fn fn, void *ctx)
{
    if (!section || !fn)
        return 0;
    Lines L;
    if (load(&L) != 0)
        return 0;
    int count = 0, end, h = find_section(&L, section, &end);
    if (h >= 0) {
        for (int i = h + 1; i < end; i++) {
            const char *nm, *val;
            size_t nmlen;
            if (!entry_of(L.line[i], &nm, &nmlen, &val))
                continue;
            char *name = strndup(nm, nmlen);
            if (!name)
                break;
            count++;
            int stop = fn(name, val, ctx);
            free(name);
            if (stop)
                break;
        }
    }
    lines_free(&L);
    return count;
}

int cs_enum_sections(const char *prefix, cs_section_fn fn, void *ctx)
{
    if (!fn)
        return 0;
    if (!prefix)
        prefix = "";
    size_t plen = strlen(prefix);
    Lines L;
    if (load(&L) != 0)
        return 0;
    int count = 0;
    for (int i = 0; i < L.n; i++) {
        const char *h;
        size_t hlen;
        if (!header_of(L.line[i], &h, &hlen) || hlen < plen || !ci_equal(h, plen, prefix, plen))
            continue;
        char *sec = strndup(h, hlen);
        if (!sec)
            break;
        count++;
        int stop = fn(sec, ctx);
        free(sec);
        if (stop)
            break;
    }
    lines_free(&L);
    return count;
}
