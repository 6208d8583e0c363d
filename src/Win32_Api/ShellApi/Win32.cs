using System;
using System.Runtime.InteropServices;

namespace Win32_Api.ShellApi
{
  /// <summary>
  /// Holds the declarations of the shell32.dll and user32.dll functions, structs and flags used by the
  /// shell helpers.
  /// </summary>
  public static class Win32
  {
    #region Constants

    /// <summary>
    /// Retrieves the handle of the icon that represents the file.
    /// </summary>
    public const uint SHGFI_ICON = 0x000000100;
    /// <summary>
    /// Retrieves the string that describes the file's type.
    /// </summary>
    public const uint SHGFI_TYPENAME = 0x000000400;
    /// <summary>
    /// Retrieves the file's small icon.
    /// </summary>
    public const uint SHGFI_SMALLICON = 0x000000001;
    /// <summary>
    /// Retrieves the file's open icon, such as an open folder.
    /// </summary>
    public const uint SHGFI_OPENICON = 0x000000002;
    /// <summary>
    /// Uses the given file attributes instead of accessing the file.
    /// </summary>
    public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
    /// <summary>
    /// A file that has no other attributes set.
    /// </summary>
    public const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;
    /// <summary>
    /// A file that is a directory.
    /// </summary>
    public const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;

    #endregion Constants

    #region Structs

    /// <summary>
    /// Contains information about a file object, filled by <see cref="SHGetFileInfo"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
      public IntPtr hIcon;
      public int iIcon;
      public uint dwAttributes;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string szDisplayName;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
      public string szTypeName;
    }

    /// <summary>
    /// Contains information used by <see cref="ShellExecuteEx"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHELLEXECUTEINFO
    {
      public int cbSize;
      public uint fMask;
      public IntPtr hwnd;
      public string lpVerb;
      public string lpFile;
      public string lpParameters;
      public string lpDirectory;
      public int nShow;
      public IntPtr hInstApp;
      public IntPtr lpIDList;
      public string lpClass;
      public IntPtr hkeyClass;
      public uint dwHotKey;
      public IntPtr hIcon;
      public IntPtr hProcess;
    }

    #endregion Structs

    #region Methods

    /// <summary>
    /// Retrieves information about a file, folder or file type.
    /// </summary>
    [DllImport("shell32.dll", CharSet = CharSet.Auto)]
    public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes,
      ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

    /// <summary>
    /// Performs an operation, such as a verb, on a file.
    /// </summary>
    [DllImport("shell32.dll", CharSet = CharSet.Auto)]
    public static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

    /// <summary>
    /// Destroys an icon handle, such as the hIcon that <see cref="SHGetFileInfo"/> returns.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true)]
    public static extern bool DestroyIcon(IntPtr hIcon);

    #endregion Methods
  }
}
