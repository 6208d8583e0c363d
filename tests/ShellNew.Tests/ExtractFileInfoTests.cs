/*
 * Checks the shell helpers with one temp file, a bare extension, folders and a path that need not
 * exist: small requests yield 16-pixel icons, large ones 32, and a .txt path gets the type name
 * "TXT File".
 */
using belmetia.Utils;
using Xunit;

namespace ShellNew.Tests
{
  /// <summary>
  /// Tests the shell helpers through the shell32.dll stand-in.
  /// </summary>
  public class ExtractFileInfoTests
  {
    [Fact]
    public void IconsComeInTheAskedSizeAndTypesAreNamed()
    {
      var file = System.IO.Path.GetTempFileName();

      Assert.Equal(16, ExtractFileInfo.GetIcon(file, true).Width);
      Assert.Equal(32, ExtractFileInfo.GetIconWithoutFile("txt", false).Width);
      Assert.Equal(16, ExtractFileInfo.GetIconForFolders(true, true).Height);
      Assert.Equal("TXT File", ExtractFileInfo.GetTypeName(@"C:\docs\a.txt"));
    }
  }
}
