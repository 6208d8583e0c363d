/*
 * Tests the main window against an HKEY_CLASSES_ROOT tree that each test builds from nothing. The
 * static constructor points Mono's registry at a fresh temp folder, and the instance constructor
 * empties the classes root before every test. SetValue lays out extension and class keys, Open
 * shows the window so it reads them, and Row finds list entries by their text. The tests check the
 * listed columns and tooltips, and check that Apply and OK rename ShellNew to _ShellNew and back
 * while Cancel writes nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using ShellNew.Gui;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShellNew.Tests
{
  /// <summary>
  /// Tests the main window's jobs on keys made in a fresh Mono registry folder.
  /// </summary>
  public class FormMainTests
  {
    #region Helpers

    static FormMainTests()
    {
      // Mono reads the folder at its first registry access, so it is set before any test runs.
      Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH",
        Path.Combine(Path.GetTempPath(), "ShellNew.Tests." + Guid.NewGuid().ToString("N")));
    }

    /// <summary>
    /// xUnit builds a new instance per test, so every top-level key is deleted before each test and
    /// tests see only keys they create themselves.
    /// </summary>
    public FormMainTests()
    {
      foreach (var name in Registry.ClassesRoot.GetSubKeyNames())
        Registry.ClassesRoot.DeleteSubKeyTree(name);
    }

    /// <summary>
    /// CreateSubKey also makes missing parent keys; a null value leaves the key without values, as
    /// for .zip below.
    /// </summary>
    private static void SetValue(string path, string name, object value,
      RegistryValueKind kind = RegistryValueKind.String)
    {
      using (var key = Registry.ClassesRoot.CreateSubKey(path))
      {
        if (value != null)
          key.SetValue(name, value, kind);
      }
    }

    /// <summary>
    /// A null result from OpenSubKey means the path does not exist.
    /// </summary>
    private static bool Exists(string path)
    {
      using (var key = Registry.ClassesRoot.OpenSubKey(path))
        return key != null;
    }

    /// <summary>
    /// The form is shown, not only constructed, before any test reads its list.
    /// </summary>
    private static FormMain Open()
    {
      var form = new FormMain();
      form.Show();
      return form;
    }

    /// <summary>
    /// Searches child controls at every depth; Single throws, failing the test, when no control or
    /// more than one control has that name.
    /// </summary>
    private static T Find<T>(Form form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true).Single();
    }

    /// <summary>
    /// Throws when no row or several rows carry that text.
    /// </summary>
    private static ListViewItem Row(Form form, string name)
    {
      return Find<ListView>(form, "listViewEntrys").Items.Cast<ListViewItem>().Single(item => item.Text == name);
    }

    [DllImport("libc")]
    private static extern int dup(int fd);

    [DllImport("libc")]
    private static extern int dup2(int oldFd, int newFd);

    /// <summary>
    /// Runs an action and returns what native code wrote on stderr meanwhile.
    /// </summary>
    private static string NativeStderr(Action action)
    {
      var file = Path.GetTempFileName();
      // Keeps a duplicate of descriptor 2 so stderr can be put back afterwards.
      var saved = dup(2);
      using (var stream = new FileStream(file, FileMode.Open))
      {
        // Redirects descriptor 2 to the temp file, so whatever native code writes to stderr lands
        // there.
        dup2((int)stream.SafeFileHandle.DangerousGetHandle(), 2);
        // The finally restores stderr even when the action throws.
        try { action(); }
        finally { dup2(saved, 2); }
      }
      // The file is read only after the stream is closed.
      return File.ReadAllText(file);
    }

    #endregion

    [Fact]
    public void Start_ListsShownHiddenAndNestedEntriesWithValues()
    {
      SetValue(".txt", "", "txtfile");
      SetValue(".txt\\ShellNew", "NullFile", "");
      SetValue("txtfile", "", "Text Document");
      SetValue(".bmp", "", "Paint.Picture");
      SetValue(".bmp\\_ShellNew", "NullFile", "");
      SetValue("Paint.Picture", "", "Bitmap Image");
      SetValue(".docx\\Word.Document.12\\ShellNew", "NullFile", "");
      SetValue("Word.Document.12", "", "Word Document");
      // The .zip key has ShellNew but no values, and it is expected to be missing from the rows.
      SetValue(".zip\\ShellNew", null, null);
      SetValue(".rtf", "", "rtffile");
      SetValue(".rtf\\ShellNew", "Data", "{\\rtf1}");
      // An extension key without a default value.
      SetValue(".md\\ShellNew", "NullFile", "");

      using (var form = Open())
      {
        var rows = Find<ListView>(form, "listViewEntrys").Items.Cast<ListViewItem>().Select(item =>
          string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text))
          + "|" + item.Checked + "|" + item.ImageKey);
        // Columns are extension, type name, class, key path, checked and image key, and rows come
        // back alphabetical, not in creation order. .bmp is unchecked because only _ShellNew
        // exists. .md has no default value, so its class falls back to the extension. The nested
        // .docx entry shows its lowercased class and full path.
        Assert.Equal(new[]
        {
          ".bmp|Bitmap Image|Paint.Picture|.bmp|False|.bmp",
          ".md||.md|.md|True|.md",
          ".rtf||rtffile|.rtf|True|.rtf",
          ".txt|Text Document|txtfile|.txt|True|.txt",
          "word.document.12|Word Document|word.document.12|.docx\\word.document.12|True|.docx",
        }, rows);
        // The tooltip names the type when known and falls back to the extension, as for .rtf.
        Assert.Equal("Check this item to enable \"New Bitmap Image\"", Row(form, ".bmp").ToolTipText);
        Assert.Equal("Uncheck this item to disable \"New .rtf\"", Row(form, ".rtf").ToolTipText);
      }
    }

    /// <summary>
    /// Toggling a row only changes its tooltip; the ShellNew key stays until Apply.
    /// </summary>
    [Fact]
    public void Tick_TurnsTheTooltipAndWritesNothing()
    {
      SetValue(".txt\\ShellNew", "NullFile", "");

      using (var form = Open())
      {
        var row = Row(form, ".txt");
        row.Checked = false;
        Assert.Equal("Check this item to enable \"New .txt\"", row.ToolTipText);
        Assert.True(Exists(".txt\\ShellNew"));
        row.Checked = true;
        Assert.Equal("Uncheck this item to disable \"New .txt\"", row.ToolTipText);
      }
    }

    [Fact]
    public void Apply_RenamesChangedRowsKeepingValuesAndReloads()
    {
      // Binary, expand-string and multi-string values and a subkey show that renaming keeps kinds
      // and nested keys.
      SetValue(".txt\\ShellNew", "Data", new byte[] { 1, 2 }, RegistryValueKind.Binary);
      SetValue(".txt\\ShellNew", "Command", "%PATH%", RegistryValueKind.ExpandString);
      SetValue(".txt\\ShellNew", "Lines", new[] { "a", "b" }, RegistryValueKind.MultiString);
      SetValue(".txt\\ShellNew\\Config", "Name", "x");
      SetValue(".bmp\\_ShellNew", "NullFile", "");

      using (var form = Open())
      {
        Row(form, ".txt").Checked = false;
        Row(form, ".bmp").Checked = true;
        // Added after the form opened, so a checked .png row at the end shows Apply reloads from
        // the registry.
        SetValue(".png\\ShellNew", "NullFile", "");
        var stderr = NativeStderr(() => Find<Button>(form, "buttonApply").PerformClick());

        // Apply is expected to make native code print "message 26".
        Assert.Contains("message 26", stderr);
        Assert.False(Exists(".txt\\ShellNew"));
        Assert.False(Exists(".bmp\\_ShellNew"));
        Assert.True(Exists(".bmp\\ShellNew"));
        using (var key = Registry.ClassesRoot.OpenSubKey(".txt\\_ShellNew"))
        {
          Assert.Equal(new byte[] { 1, 2 }, key.GetValue("Data"));
          Assert.Equal(RegistryValueKind.ExpandString, key.GetValueKind("Command"));
          // DoNotExpandEnvironmentNames reads the raw text, proving %PATH% was copied unexpanded.
          Assert.Equal("%PATH%", key.GetValue("Command", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
          Assert.Equal(new[] { "a", "b" }, key.GetValue("Lines"));
          Assert.Equal("x", key.OpenSubKey("Config").GetValue("Name"));
        }
        Assert.True(Row(form, ".png").Checked);
      }
    }

    [Fact]
    public void OkAppliesAndClosesCancelClosesAndWritesNothing()
    {
      SetValue(".txt\\ShellNew", "NullFile", "");

      var form = Open();
      Row(form, ".txt").Checked = false;
      // Cancel disposes the form without touching the registry, while OK applies the change before
      // closing.
      Find<Button>(form, "buttonCancel").PerformClick();
      Assert.True(form.IsDisposed);
      Assert.True(Exists(".txt\\ShellNew"));

      form = Open();
      Row(form, ".txt").Checked = false;
      Find<Button>(form, "buttonOk").PerformClick();
      Assert.True(form.IsDisposed);
      Assert.True(Exists(".txt\\_ShellNew"));
    }
  }
}
