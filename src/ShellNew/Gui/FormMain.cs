using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ShellNew.Gui
{
  public partial class FormMain : Form
  {
    #region Constants

    /// <summary>
    /// Holds default name for registry standard value.
    /// </summary>
    private const string VALUENAME = "(Not Set)";
    /// <summary>
    /// The live subkey name the shell reads to offer an entry in the "New" menu.
    /// </summary>
    private const string SHELLNEW = "ShellNew";
    /// <summary>
    /// A hidden entry keeps its data under this name, so renaming back restores it unchanged.
    /// </summary>
    private const string SHELLNEW_SUSPENDED = "_ShellNew";
    private const string HKEY_CLASSES_ROOT = @"HKEY_CLASSES_ROOT";

    #endregion

    #region Fields

    /// <summary>
    /// Holds permissions for registry keys.
    /// </summary>
    private static RegistryKeyPermissionCheck _KeyPermissionCheck = RegistryKeyPermissionCheck.ReadSubTree;

    /// <summary>
    /// Holds permissions of access control on registry.
    /// </summary>
    private static RegistryRights _RegistryRights = RegistryRights.ExecuteKey;

    /// <summary>
    /// Holds a list of RegistryKeys that fits certain requirements.
    /// </summary>
    private List<RegKey> _RegKeyList = new List<RegKey>();

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FormMain"/> class.
    /// </summary>
    public FormMain()
    {
      InitializeComponent();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Handles the Load event of the FormMain control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance
    /// containing the event data.</param>
    private void FormMain_Load(object sender, EventArgs e)
    {
      // The folder icon and image sizes must be set before items are bound, since binding adds
      // icons to the same list.
      SetIconImageList(ilFiles, listViewEntrys, true);
      // The flag marks entries read directly under a top-level extension key, such as ".txt".
      ReadRegEntrys(Registry.ClassesRoot, true);
      BindListViewEntrys();
    }

    /// <summary>
    /// Binds the list view entrys.
    /// </summary>
    private void BindListViewEntrys()
    {
      // Suspend ListView redraw.
      listViewEntrys.SuspendLayout();

      // Clearing before the empty check keeps stale rows from staying when a reload finds nothing.
      listViewEntrys.Items.Clear();
      if (_RegKeyList.Count == 0)
      {
        listViewEntrys.ResumeLayout();
        return;
      }

      // Sorted by Name with the default string comparer, so the row order is stable between
      // reloads.
      _RegKeyList.Sort(RegKey.GetComparisonName());
      _RegKeyList.ForEach((regKey) =>
        {
          // Icons are cached by extension, so several entries for one extension share one image.
          SetIconForFileType(ilFiles, regKey.GetExtension(), true, true);
          var item = new ListViewItem(regKey.Name);
          item.ImageKey = regKey.GetExtension();
          item.SubItems.Add(regKey.Description);
          item.SubItems.Add(regKey.Standard);
          item.SubItems.Add(regKey.GetNameWithoutHive());
          // Ticked means shown in the menu, so the check mark is the inverse of IsSuspended.
          item.Checked = !regKey.IsSuspended;
          item.ToolTipText = GetToolTip(regKey);
          // The Tag holds the RegKey, so toggling a check box later changes the same object that
          // Apply writes back.
          item.Tag = regKey;
          listViewEntrys.Items.Add(item);
        });

      listViewEntrys.ResumeLayout();
    }

    /// <summary>
    /// Sets the suspended value to registry.
    /// </summary>
    /// <param name="regKey">The _reg key.</param>
    private void SetShellNewValue(RegKey regKey)
    {
      // Opens the key read by GetNameWithoutHive, the relative path that Registry.ClassesRoot can
      // open.
      using (var subKeyTop = Registry.ClassesRoot.OpenSubKey(regKey.GetNameWithoutHive(),
        RegistryKeyPermissionCheck.ReadWriteSubTree,
        RegistryRights.QueryValues                // Query key name data.
        | RegistryRights.SetValue                 // Set key name data.
        | RegistryRights.CreateSubKey             // Create subkey in key (to rename key).
        | RegistryRights.EnumerateSubKeys         // Enumerate subkeys.
        | RegistryRights.Notify                   // Request change notifications.
        | RegistryRights.ReadPermissions))        // Read permissions.
      {
        var doRename = false;
        var hasShellNewSuspended = false;
        string subKey = null;
        string subKeyNew = null;
        var subKeyNames = subKeyTop.GetSubKeyNames();
        foreach (var item in subKeyNames)
        {
          if ((item.Equals(SHELLNEW, StringComparison.OrdinalIgnoreCase))
          || (item.Equals(SHELLNEW_SUSPENDED, StringComparison.OrdinalIgnoreCase)))
          {
            // Records which of the two names this subkey uses.
            hasShellNewSuspended = item.Equals(SHELLNEW_SUSPENDED, StringComparison.OrdinalIgnoreCase);
            // True when the stored name differs from the wanted state, such as "ShellNew" while
            // IsSuspended is true.
            doRename = regKey.IsSuspended.Equals(!hasShellNewSuspended);

            // Only a subkey whose name differs from the wanted state is renamed; one that already
            // matches is left alone.
            if (!doRename)
              continue;

            subKey = item;
            subKeyNew = regKey.IsSuspended ? SHELLNEW_SUSPENDED : SHELLNEW;

            // Renaming copies the tree and then deletes the old one, so both names are briefly
            // present.
            RegHelper.RenameSubKey(subKeyTop, subKey, subKeyNew);
          }
        }
      }
    }

    /// <summary>
    /// Reads the reg entrys.
    /// </summary>
    /// <param name="rootKey">The rootKey directory.</param>
    private void ReadRegEntrys(RegistryKey rootKey, bool isRootKey)
    {
      // The list is rebuilt from the registry on every read, so it always matches what is stored.
      _RegKeyList.Clear();

      var subKeyNames = rootKey.GetSubKeyNames();
      for (int i = 0, count = subKeyNames.Length; i < count; i++ )
      {
        // Only keys that begin with a dot, which are file extensions, are searched.
        if (subKeyNames[i].StartsWith("."))
        {
          ReadRecursive(rootKey, subKeyNames[i], isRootKey);
        }
      }
    }

    /// <summary>
    /// Reads the recursive.
    /// </summary>
    /// <param name="rootKey">The rootKey directory.</param>
    /// <param name="name">The name of the subkey.</param>
    /// <param name="isRootKey">if set to <c>true</c> [is root key].</param>
    private void ReadRecursive(RegistryKey rootKey, string name, bool isRootKey)
    {
      // Should the subkey 'ShellNew' or '_ShellNew' be added to list?
      var addItemToList = false;

      object defaultValue = null;
      string defaultValueString = null;

      // A key that cannot be opened gives null here, and is skipped.
      using (var subKeyLocation = rootKey.OpenSubKey(name, _KeyPermissionCheck, _RegistryRights))
      {
        if (subKeyLocation == null)
          return;
        var currentSubKeyNames = subKeyLocation.GetSubKeyNames();
        foreach (var currentSubKeyName in currentSubKeyNames)
        {
          if ((currentSubKeyName.Equals(SHELLNEW, StringComparison.OrdinalIgnoreCase))
             || (currentSubKeyName.Equals(SHELLNEW_SUSPENDED, StringComparison.OrdinalIgnoreCase)))
          {
            // A ShellNew key without values is still walked but never listed.
            using (var shellNewKey = subKeyLocation.OpenSubKey(currentSubKeyName))
              addItemToList = shellNewKey != null && shellNewKey.ValueCount != 0; // Is ShellNew empty?

            // The default value of the extension key names its file type; VALUENAME stands in when
            // it is not set.
            defaultValue = subKeyLocation.GetValue(null, VALUENAME, RegistryValueOptions.DoNotExpandEnvironmentNames);
            // Without a usable default value, the path falls back to the key's own path relative
            // to rootKey.
            var path = (defaultValue != null) && (!string.IsNullOrEmpty(defaultValue.ToString()))
              && (defaultValue.ToString() != VALUENAME)
              ? defaultValue.ToString() 
              : subKeyLocation.Name.Replace(rootKey.Name + @"\", "");

            // The file-type key gives the description; it may be missing, which leaves pathKey
            // null.
            var pathKey = Registry.ClassesRoot.OpenSubKey(path, RegistryKeyPermissionCheck.Default, RegistryRights.ExecuteKey);
            try
            {
              defaultValue = VALUENAME;
                if (pathKey != null)
                {
                  defaultValue = pathKey.GetValue(null, defaultValue, RegistryValueOptions.DoNotExpandEnvironmentNames);
                }

              // An empty, missing or placeholder value gives a null description, so the tooltip
              // shows the Name instead.
              defaultValueString = (defaultValue != null)
                && (!string.IsNullOrEmpty(defaultValue.ToString()))
                && (defaultValue.ToString() != VALUENAME)
                ? defaultValue.ToString()
                : null;
            }
            finally
            {
              if (pathKey != null)
              {
                pathKey.Dispose();
              }
            }

            // The RegKey is built on each match, but it is only added to the list when
            // addItemToList is true.
            var isSuspendedKey = currentSubKeyName.Equals(SHELLNEW_SUSPENDED, StringComparison.OrdinalIgnoreCase);
            var regKey = new RegKey(name, subKeyLocation.Name, HKEY_CLASSES_ROOT, path, defaultValueString, 
              isSuspendedKey, isRootKey);
            if (addItemToList)
            {
              _RegKeyList.Add(regKey);
            }
          }

          // Every subkey is searched, so a ShellNew key nested deeper under an extension is also
          // found.
          ReadRecursive(subKeyLocation, currentSubKeyName, false);
        }
      }
    }

    /// <summary>
    /// Applies the state of the list view items.
    /// </summary>
    private void ApplyListViewItemStates()
    {
      if (listViewEntrys.Items.Count != 0)
      {
        // The list is taken again from the rows, so it matches the check boxes as they are shown.
        _RegKeyList = GetRegKeysFromListView();

        // Check each item in RegKeyList and call method SetShellNewValue() if necesssary.
        if ((_RegKeyList != null) && (_RegKeyList.Count != 0))
        {
          foreach (var regKey in _RegKeyList)
          {
            // Each entry is written back; entries already in the wanted state cause no rename.
            SetShellNewValue(regKey);
          }
        }
      }

      // Reload registry items.
      ReadRegEntrys(Registry.ClassesRoot, true);
      // After writing, the registry is read again so the rows show the names as they are now
      // stored.
      BindListViewEntrys();

      // Notify Windows that a setting was changed and connected Windows-Desktop should update their setting.
      ShellRefresh.SendSettingsChangedMessage();

    }

    /// <summary>
    /// Gets the tool tip.
    /// </summary>
    /// <param name="regKey">The RegKey.</param>
    /// <returns></returns>
    private string GetToolTip(RegKey regKey)
    {
      var format = regKey.IsSuspended
        ? "Check this item to enable \"New {0}\""
        : "Uncheck this item to disable \"New {0}\"";
      // The description is preferred; without one the key name appears in the text.
      return string.Format(format, !string.IsNullOrEmpty(regKey.Description) ? regKey.Description : regKey.Name);
    }

    /// <summary>
    /// Gets the reg keys from list view.
    /// </summary>
    /// <returns></returns>
    private List<RegKey> GetRegKeysFromListView()
    {
      var regKeys = new List<RegKey>();

      if (listViewEntrys.Items.Count != 0)
      {
        foreach (ListViewItem item in listViewEntrys.Items)
        {
          // Rows whose Tag is not a RegKey add null to the list.
          regKeys.Add(item.Tag as RegKey);
        }
      }

      return regKeys;
    }

    /// <summary>
    /// Sets the icon image list.
    /// </summary>
    /// <param name="imageList">The ImageList.</param>
    /// <param name="listView">The ListView.</param>
    /// <param name="small">if set to <c>true</c> [small].</param>
    private void SetIconImageList(ImageList imageList, ListView listView, bool small)
    {
      var folderIcon = belmetia.Utils.ExtractFileInfo.GetIconForFolders(false, small);
      // 16 by 16 for small icons, 32 by 32 for large ones.
      imageList.ImageSize = small ? new System.Drawing.Size(16, 16) : new System.Drawing.Size(32, 32);
      imageList.ColorDepth = ColorDepth.Depth32Bit;
      listView.SmallImageList = imageList;
      listView.LargeImageList = imageList;
      // Stored under the key "folder", which items can use as their ImageKey.
      imageList.Images.Add("folder", folderIcon);
    }

    /// <summary>
    /// Sets the icon for file type.
    /// </summary>
    /// <param name="imageList">The image list.</param>
    /// <param name="fileTypePart">The file type part.</param>
    /// <param name="isExtension">if set to <c>true</c> [is extension].</param>
    /// <param name="smallIcon">if set to <c>true</c> [small icon].</param>
    private void SetIconForFileType(ImageList imageList, string fileTypePart, bool isExtension, bool smallIcon)
    {
      // The icon is looked up only once for each key.
      if (!imageList.Images.ContainsKey(fileTypePart))
      {
        // With isExtension the shell is asked by extension alone, so no file has to exist.
        var iconFile = !isExtension
          ? belmetia.Utils.ExtractFileInfo.GetIcon(fileTypePart, smallIcon)
          : belmetia.Utils.ExtractFileInfo.GetIconWithoutFile(fileTypePart, smallIcon);
        imageList.Images.Add(fileTypePart, iconFile);
      }
    }

    /// <summary>
    /// Handles the Click event of the buttonOk control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance
    /// containing the event data.</param>
    private void buttonOk_Click(object sender, EventArgs e)
    {
      // Changes are written before the form closes, so OK keeps them and Cancel drops them.
      ApplyListViewItemStates();
      Close();
      Application.Exit();
    }

    /// <summary>
    /// Handles the Click event of the buttonApply control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance
    /// containing the event data.</param>
    private void buttonApply_Click(object sender, EventArgs e)
    {
      ApplyListViewItemStates();
    }

    /// <summary>
    /// Handles the Click event of the buttonCancel control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance
    /// containing the event data.</param>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      Close();
      Application.Exit();
    }

    /// <summary>
    /// Handles the ItemChecked event of the listViewEntrys control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Forms.ItemCheckedEventArgs"/> instance
    /// containing the event data.</param>
    private void listViewEntrys_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      var item = e.Item;
      var regKey = item.Tag as RegKey;
      // Only the in-memory RegKey changes here; nothing reaches the registry until Apply or OK.
      regKey.IsSuspended = !item.Checked;
      item.ToolTipText = GetToolTip(regKey);
      item.Tag = regKey;
    }

    #endregion Methods
  }
}
