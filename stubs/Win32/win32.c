/*
 * Stand-in for the Windows system libraries that GALVETIX.Common calls through P/Invoke, for Mono
 * on Linux (mapped by GALVETIX.Common.dll.config):
 *  - kernel32 GetPrivateProfileString / WritePrivateProfileString: INI files ("[section]" lines and
 *    "key=value" lines; names compared without case; "\" in paths read as "/");
 *  - wtsapi32 WTSQuerySessionInformation / WTSFreeMemory: there is no remote-desktop session, so
 *    the query fails as it does outside one.
 * Strings: GetPrivateProfileString is declared CharSet.Auto (UTF-8 here), WritePrivateProfileString
 * CharSet.Unicode (UTF-16).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static char *read_file(const char *path)
{
    char p[4096];
    snprintf(p, sizeof p, "%s", path);
    for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
    FILE *f = fopen(p, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = malloc(n + 1);
    buf[fread(buf, 1, n, f)] = 0;
    fclose(f);
    return buf;
}

/* Finds key in section: the value's start and end in text, or the end of the section (for adding). */
static int find(const char *text, const char *section, const char *key, const char **vs, const char **ve, const char **secEnd)
{
    int inSection = 0;
    *secEnd = NULL;
    for (const char *line = text; *line; ) {
        const char *eol = strchr(line, '\n');
        if (!eol) eol = line + strlen(line);
        char buf[4096];
        snprintf(buf, sizeof buf, "%.*s", (int)(eol - line), line);
        char *t = trim(buf);
        if (*t == '[') {
            char *close = strchr(t, ']');
            if (close) *close = 0;
            inSection = strcasecmp(trim(t + 1), section) == 0;
            if (inSection) *secEnd = *eol ? eol + 1 : eol;
        } else if (inSection) {
            if (*t) *secEnd = *eol ? eol + 1 : eol;
            char *eq = strchr(t, '=');
            if (eq) {
                *eq = 0;
                if (strcasecmp(trim(t), key) == 0) {
                    const char *v = strchr(line, '=') + 1;
                    while (v < eol && (*v == ' ' || *v == '\t')) v++;
                    const char *e = eol;
                    while (e > v && isspace((unsigned char)e[-1])) e--;
                    *vs = v; *ve = e;
                    return 1;
                }
            }
        }
        line = *eol ? eol + 1 : eol;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char *text = read_file(path);
    const char *vs, *ve, *secEnd;
    const char *value = def ? def : "";
    int len = (int)strlen(value);
    if (text && find(text, section, key, &vs, &ve, &secEnd)) {
        value = vs;
        len = (int)(ve - vs);
    }
    if (len > size - 1) len = size - 1;
    memcpy(ret, value, len);
    ret[len] = 0;
    free(text);
    return len;
}

static char *utf8(const uint16_t *s)
{
    if (!s) return NULL;
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *o = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = 0xC0 | (c >> 6); *o++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *o++ = 0xE0 | (c >> 12); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
        else { *o++ = 0xF0 | (c >> 18); *o++ = 0x80 | ((c >> 12) & 0x3F); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
    }
    *o = 0;
    return out;
}

/* Sets (or, for a null value, removes) key in section, adding the section when it is missing. */
int64_t WritePrivateProfileString(const uint16_t *section16, const uint16_t *key16, const uint16_t *value16, const uint16_t *path16)
{
    char *section = utf8(section16), *key = utf8(key16), *value = utf8(value16), *path = utf8(path16);
    char *text = read_file(path);
    if (!text) text = calloc(1, 1);
    const char *vs, *ve, *secEnd;
    size_t cap = strlen(text) + strlen(section) + (key ? strlen(key) : 0) + (value ? strlen(value) : 0) + 16;
    char *out = malloc(cap);
    if (key && find(text, section, key, &vs, &ve, &secEnd)) {
        if (value)
            snprintf(out, cap, "%.*s%s%s", (int)(vs - text), text, value, ve);
        else {
            const char *ls = vs; while (ls > text && ls[-1] != '\n') ls--;
            const char *le = strchr(ve, '\n');
            snprintf(out, cap, "%.*s%s", (int)(ls - text), text, le ? le + 1 : "");
        }
    } else if (key && value && secEnd)
        snprintf(out, cap, "%.*s%s=%s\n%s", (int)(secEnd - text), text, key, value, secEnd);
    else if (key && value)
        snprintf(out, cap, "%s%s[%s]\n%s=%s\n", text, *text && text[strlen(text) - 1] != '\n' ? "\n" : "", section, key, value);
    else
        snprintf(out, cap, "%s", text);
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    FILE *f = fopen(path, "wb");
    int ok = f != NULL;
    if (f) { fputs(out, f); fclose(f); }
    free(section); free(key); free(value); free(path); free(text); free(out);
    return ok;
}

int WTSQuerySessionInformation(void *server, int sessionId, int infoClass, void **buffer, int *bytesReturned)
{
    *buffer = NULL;
    *bytesReturned = 0;
    return 0;
}

void WTSFreeMemory(void *memory)
{
}
