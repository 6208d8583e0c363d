using System.Runtime.InteropServices;
using Win32_Api.ShellApi;

namespace belmetia.Utils
{
  /// <summary>
  /// Provides static extraction methodes for obtaining file informations from windows.
  /// </summary>
  public static class ExtractFileInfo
  {
    #region Methods

    /// <summary>
    /// Extracts the icon from a file path.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <param name="smallIcon">(Optional) small icon.</param>
    /// <returns></returns>
    public static System.Drawing.Icon GetIcon(string filePath, bool smallIcon)
    {
      // SHGFI_ICON makes the call fill hIcon; SHGFI_SMALLICON is added when a small icon is
      // wanted.
      var flags = Win32.SHGFI_ICON;

      // Check if small Icon.
      flags |= (smallIcon ? Win32.SHGFI_SMALLICON : 0);
      var fileInfo = new Win32.SHFILEINFO();      
      Win32.SHGetFileInfo(filePath, 0, ref fileInfo, 
        (uint)Marshal.SizeOf(fileInfo), flags);
      // Icon.FromHandle does not own the native handle that the shell returned in hIcon, so the
      // icon is copied and the handle destroyed.
      var icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(fileInfo.hIcon).Clone();
      Win32.DestroyIcon(fileInfo.hIcon);
      return icon;
    }

    /// <summary>
    /// Extracts the icon based on the file extension. The file not need to exist.
    /// File not need to exist (e.g.: '.txt'.='abc.txt').
    /// </summary>
    /// <param name="extension">The Extension.</param>
    /// <param name="smallIcon">if set to <c>true</c> [small icon].</param>
    /// <returns></returns>
    public static System.Drawing.Icon GetIconWithoutFile(string extension, bool smallIcon)
    {
      // extension part e.g: ".txt", ".png"
      extension = !extension.StartsWith(".") ? "." + extension : extension;

      // Any base name works, since with SHGFI_USEFILEATTRIBUTES the shell reads only the
      // extension, e.g. ".txt" gives "x.txt".
      var filePath = "x" + extension;
      var fileInfo = new Win32.SHFILEINFO();
      // With SHGFI_USEFILEATTRIBUTES these attributes are used in place of reading a real file
      // from disk.
      const uint fileDoesNotExist = Win32.FILE_ATTRIBUTE_NORMAL;
      var flags = Win32.SHGFI_ICON | Win32.SHGFI_USEFILEATTRIBUTES;

      flags |= (smallIcon ? Win32.SHGFI_SMALLICON : 0);

      Win32.SHGetFileInfo(filePath, fileDoesNotExist, ref fileInfo,
        (uint)Marshal.SizeOf(fileInfo), flags);
      var icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(fileInfo.hIcon).Clone();
      Win32.DestroyIcon(fileInfo.hIcon);
      return icon;
    }

    /// <summary>
    /// Gets all requiered icons for folders.
    /// </summary>
    /// <param name="openFolder">if set to <c>true</c> [open folder].</param>
    /// <param name="smallIcon">if set to <c>true</c> [small icon].</param>
    /// <returns></returns>
    public static System.Drawing.Icon GetIconForFolders(bool openFolder, bool smallIcon)
    {
      var fileInfo = new Win32.SHFILEINFO();
      const uint flags = Win32.SHGFI_ICON | Win32.SHGFI_USEFILEATTRIBUTES;
      // SHGFI_OPENICON asks for the open-folder look; the directory attribute alone gives the
      // folder icon without any path.
      var iconFlags = flags | (openFolder ? Win32.SHGFI_OPENICON : 0) | (smallIcon ? Win32.SHGFI_SMALLICON : 0);

      // set these flags within this call
      Win32.SHGetFileInfo(null, Win32.FILE_ATTRIBUTE_DIRECTORY, ref fileInfo, 
        (uint)Marshal.SizeOf(fileInfo), iconFlags );
      var icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(fileInfo.hIcon).Clone();
      Win32.DestroyIcon(fileInfo.hIcon);
      return icon;
    }

    /// <summary>
    /// Gets the Type, e.g.: 'Music file' for '.mp3' or 'Text Document' for '.txt'.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <returns></returns>
    public static string GetTypeName(string filePath)
    {
      var fileInfo = new Win32.SHFILEINFO();
      Win32.SHGetFileInfo(filePath, 0, ref fileInfo,
        (uint)Marshal.SizeOf(fileInfo), Win32.SHGFI_TYPENAME);

      // The shell fills szTypeName, such as the text shown for a file type in Explorer.
      return fileInfo.szTypeName.Trim();
    }
    #endregion Methods
  }
}
