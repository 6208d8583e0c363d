/*
 * Stand-in for Windows' user32.dll, which does not exist here. There are no other windows to
 * notify, so SendMessageTimeout only writes the message number on stderr and reports success.
 * The icons of the shell32 stand-in are libgdiplus bitmaps, so DestroyIcon disposes of one.
 */
#include <stdio.h>

int GdipDisposeImage(void *image);

void *SendMessageTimeout(void *hWnd, int Msg, void *wParam, const char *lParam, unsigned fuFlags,
  unsigned uTimeout, void *lpdwResult)
{
  (void)hWnd;
  (void)wParam;
  (void)lParam;
  (void)fuFlags;
  (void)uTimeout;
  (void)lpdwResult;
  fprintf(stderr, "SendMessageTimeout: message %d\n", Msg);
  return (void *)1;
}

int DestroyIcon(void *hIcon)
{
  return GdipDisposeImage(hIcon) == 0;
}
