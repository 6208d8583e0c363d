using System.Security.AccessControl;
using Microsoft.Win32;

namespace ShellNew.Gui
{
  /// <summary>
  /// Provides some helper methods for handling of registry.
  /// </summary>
  public static class RegHelper
  {
    /// <summary>
    /// Holds the permissions for registry keys.
    /// </summary>
    private static RegistryKeyPermissionCheck _KeyPermissionCheck = RegistryKeyPermissionCheck.ReadWriteSubTree;

    /// <summary>
    /// Holds permissions of access control on registry.
    /// </summary>
    private static RegistryRights _RegistryRights = RegistryRights.ExecuteKey;

    #region Methods

    /// <summary>
    /// Renames the name of a subkey.
    /// </summary>
    /// <param name="rootKey">The rootkey.</param>
    /// <param name="subKeyName">Old subkeyname.</param>
    /// <param name="subKeyNameNew">New subkeyname.</param>
    public static void RenameSubKey(RegistryKey rootKey, string subKeyName, string subKeyNameNew)
    {
      // The copy must finish before the delete, so a failure while copying leaves the old subkey
      // in place.
      CopySubKey(rootKey, subKeyName, subKeyNameNew);
      // Removes the source with all its children; after this only the target name holds the data.
      rootKey.DeleteSubKeyTree(subKeyName);
    }

    /// <summary>
    /// Copies a registry subkey to a new one.
    /// </summary>
    /// <param name="rootKey">Rootkey.</param>
    /// <param name="sourceKeyName">Source key.</param>
    /// <param name="targetKeyName">Target key.</param>
    public static void CopySubKey(RegistryKey rootKey, string sourceKeyName, string targetKeyName)
    {
      // ReadWriteSubTree is asked for, but only ExecuteKey rights are requested, so the source is
      // opened for reading.
      using (var sourceKey = rootKey.OpenSubKey(sourceKeyName, _KeyPermissionCheck, _RegistryRights))
      using (var targetKey = rootKey.CreateSubKey(targetKeyName, _KeyPermissionCheck))
      {
        // If the source subkey does not exist, sourceKey is null and the recursive copy throws
        // before any value is written.
        CopyKeyRecursive(sourceKey, targetKey);
      }
    }

    /// <summary>
    /// Copies a registry subkey recursive.
    /// </summary>
    /// <param name="sourceKey">Source key.</param>
    /// <param name="targetKey">Target key.</param>
    private static void CopyKeyRecursive(RegistryKey sourceKey, RegistryKey targetKey)
    {
      object objValue;
      RegistryValueKind valueKind;

      // Copy all key values.
      foreach (var name in sourceKey.GetValueNames())
      {
        // Values are written back unexpanded with their own kind, so a string is not turned into a
        // different registry type and keeps its environment variables.
        objValue = sourceKey.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
        valueKind = sourceKey.GetValueKind(name);
        targetKey.SetValue(name, objValue, valueKind);
      }

      // Copy all sub keys.
      foreach (var subKeyName in sourceKey.GetSubKeyNames())
      {
        // Each level opens its own child and recurses, so the whole tree below the source is
        // copied, depth first.
        using (var sourceSubKey = sourceKey.OpenSubKey(subKeyName, _KeyPermissionCheck))
        using (var targetSubKey = targetKey.CreateSubKey(subKeyName))
        {
          CopyKeyRecursive(sourceSubKey, targetSubKey);
        }
      }
    }
    #endregion
  }
}
