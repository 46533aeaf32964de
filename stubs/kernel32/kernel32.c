/* Stand-in for Windows's kernel32.dll: GetPrivateProfileString and WritePrivateProfileString only,
   for Cini.cs under Mono (mapped by App.config). Sections and keys match without regard to case,
   and '\' in a path works as '/'. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

/* Trims the blanks around s in place and returns its first non-blank character. */
static char *trim(char *s)
{
    char *e = s + strlen(s);
    while (*s && isspace((unsigned char)*s))
        s++;
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* Is line "[section]"? With section NULL: is it any section's header? */
static int is_section(const char *line, const char *section)
{
    char buf[1024], *t, *end;
    snprintf(buf, sizeof buf, "%s", line);
    t = trim(buf);
    end = strchr(t, ']');
    if (*t != '[' || !end)
        return 0;
    *end = 0;
    return section == NULL || strcasecmp(trim(t + 1), section) == 0;
}

/* Is line "key=..."? Then *value points at its value, trimmed. */
static int is_key(char *line, const char *key, char **value)
{
    char buf[1024], *eq = strchr(line, '=');
    if (!eq || eq - line >= (long)sizeof buf)
        return 0;
    memcpy(buf, line, eq - line);
    buf[eq - line] = 0;
    if (strcasecmp(trim(buf), key) != 0)
        return 0;
    *value = trim(eq + 1);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *filePath)
{
    const char *found = def ? def : "";
    char *path = unix_path(filePath), *line = NULL, *value = NULL;
    size_t cap = 0;
    int in_section = 0, n;
    FILE *f = fopen(path, "r");
    free(path);
    while (f && getline(&line, &cap, f) >= 0)
    {
        if (is_section(line, NULL))
            in_section = is_section(line, section);
        else if (in_section && is_key(line, key, &value))
        {
            found = value;
            break;
        }
    }
    if (size <= 0)
        n = 0;
    else
    {
        n = (int)strlen(found) < size - 1 ? (int)strlen(found) : size - 1;
        memcpy(retVal, found, n);
        retVal[n] = 0;
    }
    free(line);
    if (f)
        fclose(f);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *filePath)
{
    char *path = unix_path(filePath), *line = NULL, *value, *out = NULL;
    size_t cap = 0, outLen = 0;
    int in_section = 0, done = 0;
    FILE *f = fopen(path, "r"), *o = open_memstream(&out, &outLen);
    while (f && getline(&line, &cap, f) >= 0)
    {
        if (is_section(line, NULL))
        {
            if (in_section && !done)
                done = fprintf(o, "%s=%s\n", key, val);
            in_section = is_section(line, section);
        }
        else if (in_section && !done && is_key(line, key, &value))
        {
            done = fprintf(o, "%s=%s\n", key, val);
            continue;
        }
        fputs(line, o);
        if (line[strlen(line) - 1] != '\n')
            fputc('\n', o);
    }
    if (!done && !in_section)
        fprintf(o, "[%s]\n", section);
    if (!done)
        fprintf(o, "%s=%s\n", key, val);
    fclose(o);
    if (f)
        fclose(f);
    f = fopen(path, "w");
    if (f)
    {
        fwrite(out, 1, outLen, f);
        fclose(f);
    }
    free(path);
    free(line);
    free(out);
    return f != NULL;
}
