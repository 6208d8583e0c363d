/*
 * Stand-in for Windows' shell32.dll, which does not exist here. It holds only the calls that
 * Win32_Api.ShellApi.Win32 declares. Icons are blank libgdiplus bitmaps, the form that Mono's
 * Icon.FromHandle takes; there is no property sheet, so ShellExecuteEx only reports its call.
 * Strings are char*, since Mono marshals CharSet.Auto as UTF-8.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define SHGFI_SMALLICON 0x001
#define SHGFI_ICON 0x100
#define SHGFI_TYPENAME 0x400
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

typedef struct {
  void *hIcon;
  int iIcon;
  unsigned dwAttributes;
  char szDisplayName[260];
  char szTypeName[80];
} SHFILEINFO;

typedef struct {
  int cbSize;
  unsigned fMask;
  void *hwnd;
  const char *lpVerb;
  const char *lpFile;
  const char *lpParameters;
  const char *lpDirectory;
  int nShow;
  void *hInstApp;
  void *lpIDList;
  const char *lpClass;
  void *hkeyClass;
  unsigned dwHotKey;
  void *hIcon;
  void *hProcess;
} SHELLEXECUTEINFO;

typedef struct {
  uint32_t GdiplusVersion;
  void *DebugEventCallback;
  int SuppressBackgroundThread;
  int SuppressExternalCodecs;
} GdiplusStartupInput;

int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0,
  void **bitmap);

/* A blank (transparent) square bitmap of the given size. */
static void *blank_icon(int size)
{
  static uintptr_t token;
  void *bitmap = NULL;
  if (!token) {
    GdiplusStartupInput input = { 1, NULL, 0, 0 };
    GdiplusStartup(&token, &input, NULL);
  }
  GdipCreateBitmapFromScan0(size, size, 0, PIXEL_FORMAT_32BPP_ARGB, NULL, &bitmap);
  return bitmap;
}

/* Names a type as Windows does when it has none registered: "TXT File" for a.txt, "File" for none. */
static void type_name(const char *path, char *out, size_t size)
{
  const char *name = path ? path : "";
  const char *dot;
  size_t i = 0;
  for (const char *p = name; *p; p++)
    if (*p == '\\' || *p == '/')
      name = p + 1;
  dot = strrchr(name, '.');
  if (dot && dot[1]) {
    for (dot++; *dot && i + 6 < size; dot++)
      out[i++] = (char)toupper((unsigned char)*dot);
    out[i++] = ' ';
  }
  snprintf(out + i, size - i, "File");
}

void *SHGetFileInfo(const char *pszPath, unsigned dwFileAttributes, SHFILEINFO *psfi,
  unsigned cbFileInfo, unsigned uFlags)
{
  (void)dwFileAttributes;
  (void)cbFileInfo;
  if (uFlags & SHGFI_ICON)
    psfi->hIcon = blank_icon((uFlags & SHGFI_SMALLICON) ? 16 : 32);
  if (uFlags & SHGFI_TYPENAME)
    type_name(pszPath, psfi->szTypeName, sizeof psfi->szTypeName);
  return (void *)1;
}

int ShellExecuteEx(SHELLEXECUTEINFO *info)
{
  fprintf(stderr, "ShellExecuteEx: %s %s/%s\n", info->lpVerb ? info->lpVerb : "",
    info->lpDirectory ? info->lpDirectory : "", info->lpFile ? info->lpFile : "");
  return 1;
}
