using System;
using System.Runtime.InteropServices;

namespace ShellNew.Gui
{
  public class ShellRefresh
  {
    #region Constants

    /// <summary>
    /// Holds the message to notify connected applications about a changed setting.
    /// </summary>
    private const int WM_SETTINGCHANGE = 0x001A;

    /// <summary>
    /// Windows flag to return without waiting if the receiving application is hung.
    /// </summary>
    private const int SMTO_ABORTIFHUNG = 0x0002;

    #endregion Constants

    #region Fields

    /// <summary>
    /// Holds the recipient (applications will receive the setting message).
    /// </summary>
    private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);

    #endregion Fields

    #region Methods

    /// <summary>
    /// SetLastError lets a failure code be read after the call, though the result is not checked
    /// here.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true)]
    private static extern IntPtr SendMessageTimeout(IntPtr hWnd, int Msg, IntPtr wParam, string lParam, uint fuFlags, uint uTimeout, IntPtr lpdwResult);

    /// <summary>
    /// Sends the settings changed message to Windows desktop to refresh view.
    /// The connected Windows-Desktop will refresh their setting.
    /// </summary>
    public static void SendSettingsChangedMessage()
    {
      // Broadcast to all top-level windows with a 100 ms timeout per window, and a hung window is
      // skipped so the tool does not freeze.
      SendMessageTimeout(HWND_BROADCAST, WM_SETTINGCHANGE, IntPtr.Zero, null, SMTO_ABORTIFHUNG, 100, IntPtr.Zero);
    }

    #endregion Methods
  }
}
