/*
 * kernel32 stand-in: Windows' kernel32 does not exist on Linux. This holds the two
 * profile-string calls that UtilsIni declares (GetPrivateProfileString and
 * WritePrivateProfileString) over plain INI files. src/UtilsIni.csproj builds it with
 * gcc as libkernel32.so beside the library, where Mono finds DllImport("kernel32").
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Where a key stands in a file's text, as offsets. */
struct place
{
    int section_found;
    long insert_at;               /* end of the section's last non-blank line */
    long line_start, line_end;    /* the key's line, newline included; -1 when not found */
    long value_start, value_end;  /* the key's value, without surrounding blanks */
};

/* The file's text, or an empty text when the file is missing. */
static char *read_file(const char *path, long *length)
{
    FILE *file = fopen(path, "rb");
    char *text;

    *length = 0;
    if (file == NULL)
        return calloc(1, 1);
    fseek(file, 0, SEEK_END);
    *length = ftell(file);
    fseek(file, 0, SEEK_SET);
    text = malloc(*length + 1);
    *length = (long)fread(text, 1, *length, file);
    text[*length] = '\0';
    fclose(file);
    return text;
}

static void trim(const char *text, long *start, long *end)
{
    while (*start < *end && isspace((unsigned char)text[*start]))
        (*start)++;
    while (*end > *start && isspace((unsigned char)text[*end - 1]))
        (*end)--;
}

static int same_name(const char *text, long start, long end, const char *name)
{
    return (size_t)(end - start) == strlen(name) && strncasecmp(text + start, name, end - start) == 0;
}

static void locate(const char *text, const char *section, const char *key, struct place *place)
{
    long line = 0, next, start, end, equals;
    int in_section = 0;

    memset(place, 0, sizeof *place);
    place->line_start = -1;
    for (; text[line] != '\0'; line = next)
    {
        const char *newline = strchr(text + line, '\n');
        next = newline ? newline - text + 1 : line + (long)strlen(text + line);
        start = line;
        end = next;
        trim(text, &start, &end);
        if (end > start && text[start] == '[' && text[end - 1] == ']')
        {
            in_section = same_name(text, start + 1, end - 1, section);
            if (in_section && !place->section_found)
            {
                place->section_found = 1;
                place->insert_at = next;
            }
            continue;
        }
        if (!in_section || end == start)
            continue;
        place->insert_at = next;
        for (equals = start; equals < end && text[equals] != '='; equals++)
            ;
        if (equals < end && place->line_start < 0)
        {
            long key_end = equals;
            trim(text, &start, &key_end);
            if (same_name(text, start, key_end, key))
            {
                place->line_start = line;
                place->line_end = next;
                place->value_start = equals + 1;
                place->value_end = end;
                trim(text, &place->value_start, &place->value_end);
            }
        }
    }
}

long GetPrivateProfileString(const char *section, const char *key, const char *defval,
                             char *buffer, int size, const char *path)
{
    long length, count;
    char *text;
    const char *value = defval ? defval : "";
    struct place place;

    if (size <= 0)
        return 0;
    text = read_file(path, &length);
    count = (long)strlen(value);
    if (section != NULL && key != NULL)
    {
        locate(text, section, key, &place);
        if (place.line_start >= 0)
        {
            value = text + place.value_start;
            count = place.value_end - place.value_start;
        }
    }
    if (count > size - 1)
    {
        count = size - 1;
        while (count > 0 && ((unsigned char)value[count] & 0xC0) == 0x80)
            count--; /* don't cut a UTF-8 character in two */
    }
    memcpy(buffer, value, count);
    buffer[count] = '\0';
    free(text);
    return count;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    long length, at;
    char *text;
    struct place place;
    FILE *file;

    if (section == NULL || key == NULL)
        return 0;
    text = read_file(path, &length);
    locate(text, section, key, &place);
    if (place.line_start < 0 && value == NULL)
    {
        free(text);
        return 1;
    }
    file = fopen(path, "wb");
    if (file == NULL)
    {
        free(text);
        return 0;
    }
    if (place.line_start >= 0)
    {
        fwrite(text, 1, place.line_start, file);
        if (value != NULL)
            fprintf(file, "%s=%s\n", key, value);
        fputs(text + place.line_end, file);
    }
    else
    {
        at = place.section_found ? place.insert_at : length;
        fwrite(text, 1, at, file);
        if (at > 0 && text[at - 1] != '\n')
            fputc('\n', file);
        if (!place.section_found)
            fprintf(file, "[%s]\n", section);
        fprintf(file, "%s=%s\n", key, value);
        fputs(text + at, file);
    }
    fclose(file);
    free(text);
    return 1;
}
