/*
 * Opens the shell Properties dialog for one file by splitting its path into file name and
 * directory and passing both to ShellExecuteEx with the "properties" verb.
 */
using System.IO;
using System.Runtime.InteropServices;
using Win32_Api.ShellApi;

namespace belmetia.Utils
{
  public static class PropertiesDialog
  {
    #region Constants

    private const int SW_SHOW = 5;
    private const uint SEE_MASK_INVOKEIDLIST = 12;

    #endregion

    #region Methods

    /// <summary>
    /// Shows the properties dialog for a file.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    public static void ShowProperties(string filePath)
    {
      FileInfo filePathInfo = new FileInfo(filePath);
      Win32.SHELLEXECUTEINFO info = new Win32.SHELLEXECUTEINFO();
      // ShellExecuteEx reads cbSize to learn the marshalled size of the structure it was given.
      info.cbSize = Marshal.SizeOf(info);
      info.lpVerb = "properties";
      info.lpFile = filePathInfo.Name;
      info.lpDirectory = filePathInfo.DirectoryName;
      info.nShow = SW_SHOW;
      // This mask lets the "properties" verb be resolved through the item's shell context menu.
      info.fMask = SEE_MASK_INVOKEIDLIST;
      Win32.ShellExecuteEx(ref info);
    }
    #endregion
  }
}
