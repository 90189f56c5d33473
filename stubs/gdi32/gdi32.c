/* Stand-in for Windows gdi32.dll's AddFontResourceW / RemoveFontResourceW, which Mono lacks.
   Built into libgdi32stub.so by CounterTool.csproj on non-Windows and mapped by the <dllmap> in
   CounterTool's App.config. Like gdi32 it answers the number of fonts added or removed: 1 when the
   font file can be read, else 0 (it registers nothing: fontconfig serves the fonts here). */
#include <stdio.h>
#include <stdint.h>

static int font_file_readable(const uint16_t *name)
{
    char path[4096];
    size_t i = 0;
    FILE *f;
    if (name == NULL)
        return 0;
    for (; name[i] != 0 && i < sizeof(path) - 1; i++)
        path[i] = name[i] == '\\' ? '/' : (char)name[i];
    path[i] = 0;
    f = fopen(path, "rb");
    if (f == NULL)
        return 0;
    fclose(f);
    return 1;
}

int AddFontResourceW(const uint16_t *lpFileName)
{
    return font_file_readable(lpFileName);
}

int RemoveFontResourceW(const uint16_t *lpFileName)
{
    return font_file_readable(lpFileName);
}
