using System;
using System.Windows.Forms;
using ShellNew.Gui;

namespace ShellNew
{
  /// <summary>
  /// Holds the entry point of the program.
  /// </summary>
  internal static class Program
  {
    /// <summary>
    /// Starts the program with its main window.
    /// </summary>
    [STAThread]
    private static void Main()
    {
      Application.Run(new FormMain());
    }
  }
}
