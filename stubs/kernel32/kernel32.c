/*
 * Stand-in for the two INI-file functions of the Windows kernel32 library that
 * Import_ProspectsFRM calls, GetPrivateProfileString and WritePrivateProfileString,
 * which Mono lacks. The program's config maps "kernel32" to this library with Mono's dllmap.
 * Sections and key names are matched without regard to case; a path with backslashes,
 * such as ".\Imports.ini", is read with forward slashes, relative to the working directory.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *unix_path(const char *path)
{
    char *copy = strdup(path);
    for (char *p = copy; *p; p++)
        if (*p == '\\') *p = '/';
    return copy;
}

static char *read_file(const char *path)
{
    char *name = unix_path(path);
    FILE *f = fopen(name, "rb");
    free(name);
    if (!f) return strdup("");
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(n + 1);
    n = (long)fread(text, 1, n, f);
    text[n] = '\0';
    fclose(f);
    return text;
}

/* The trimmed part of [start, end) as a new string. */
static char *trimmed(const char *start, const char *end)
{
    while (start < end && isspace((unsigned char)*start)) start++;
    while (end > start && isspace((unsigned char)end[-1])) end--;
    char *s = malloc(end - start + 1);
    memcpy(s, start, end - start);
    s[end - start] = '\0';
    return s;
}

/* Walks the file line by line; for each line, tells its section and, for a key line, its key. */
struct line {
    const char *start, *end, *next;
    char *section; /* the section the line is in ("" before any) */
    char *key;     /* NULL unless the line is key=value */
    char *value;
    int is_header;
};

static int next_line(const char **cursor, struct line *l, char **current_section)
{
    const char *p = *cursor;
    if (!*p) return 0;
    const char *end = strchr(p, '\n');
    if (!end) end = p + strlen(p);
    l->start = p;
    l->end = end;
    l->next = *end ? end + 1 : end;
    l->key = l->value = NULL;
    l->is_header = 0;
    char *text = trimmed(p, end);
    if (text[0] == '[' && strchr(text, ']')) {
        free(*current_section);
        *current_section = trimmed(text + 1, strchr(text, ']'));
        l->is_header = 1;
    } else if (text[0] != ';' && strchr(text, '=')) {
        char *eq = strchr(text, '=');
        l->key = trimmed(text, eq);
        l->value = trimmed(eq + 1, text + strlen(text));
    }
    free(text);
    l->section = *current_section;
    *cursor = l->next;
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *file)
{
    char *text = read_file(file);
    char *current = strdup("");
    const char *cursor = text;
    const char *found = NULL;
    char *value = NULL;
    struct line l;
    while (!found && next_line(&cursor, &l, &current)) {
        if (l.key && strcasecmp(l.section, section) == 0 && strcasecmp(l.key, key) == 0) {
            value = strdup(l.value);
            found = value;
        }
        free(l.key);
        free(l.value);
    }
    if (!found) {
        /* Windows drops the default value's trailing blanks. */
        value = trimmed(def ? def : "", (def ? def : "") + strlen(def ? def : ""));
    }
    int n = 0;
    if (size > 0) {
        n = (int)strlen(value);
        if (n > size - 1) n = size - 1;
        memcpy(buf, value, n);
        buf[n] = '\0';
    }
    free(value);
    free(current);
    free(text);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char *text = read_file(file);
    char *current = strdup("");
    const char *cursor = text;
    const char *replace_start = NULL, *replace_end = NULL; /* the key's line */
    const char *section_end = NULL;                        /* after the section's last line */
    int in_section = 0;
    struct line l;
    while (next_line(&cursor, &l, &current)) {
        int matches = strcasecmp(l.section, section) == 0;
        if (matches && l.is_header) in_section = 1;
        if (matches && in_section && (l.key || l.is_header || l.end > l.start)) section_end = l.next;
        if (matches && l.key && key && strcasecmp(l.key, key) == 0) {
            replace_start = l.start;
            replace_end = l.next;
        }
        free(l.key);
        free(l.value);
    }
    char *name = unix_path(file);
    FILE *f = fopen(name, "wb");
    free(name);
    if (!f) {
        free(current);
        free(text);
        return 0;
    }
    if (replace_start) {
        fwrite(text, 1, replace_start - text, f);
        if (val) fprintf(f, "%s=%s\n", key, val);
        fputs(replace_end, f);
    } else if (section_end) {
        fwrite(text, 1, section_end - text, f);
        if (key && val) fprintf(f, "%s=%s\n", key, val);
        fputs(section_end, f);
    } else {
        fputs(text, f);
        if (*text && text[strlen(text) - 1] != '\n') fputs("\n", f);
        if (key && val) fprintf(f, "[%s]\n%s=%s\n", section, key, val);
    }
    fclose(f);
    free(current);
    free(text);
    return 1;
}
