using System;
using System.Collections.Generic;

namespace ShellNew.Gui
{
  /// <summary>
  /// Represents a class that wraps registry entries.
  /// </summary>
  [Serializable]
  public class RegKey
  {
    #region Fields

    #region Properties

    private string _Hive;

    public string Hive
    {
      get { return _Hive; }
      set { _Hive = value; }
    }

    private bool _IsSuspended = false;

    public bool IsSuspended
    {
      get { return _IsSuspended; }
      set { _IsSuspended = value; }
    }

    private string _Name;

    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    private string _Path;

    public string Path
    {
      get { return _Path; }
      set { _Path = value; }
    }

    #endregion Properties

    private string _Standard;

    public string Standard
    {
      get { return _Standard; }
      set { _Standard = value; }
    }

    /// <summary>
    /// Defaults to true, so an instance made without arguments is treated as a top-level extension.
    /// </summary>
    private bool _IsRootKey = true;

    public bool IsRootKey
    {
      get { return _IsRootKey; }
      set { _IsRootKey = value; }
    }

    private string _Description;

    public string Description
    {
      get { return _Description; }
      set { _Description = value; }
    }

    #endregion Fields

    #region Constructors

    public RegKey()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RegKey"/> class.
    /// </summary>
    /// <param name="name">The Name.</param>
    /// <param name="path">The Path.</param>
    /// <param name="hive">The Hive.</param>
    /// <param name="standard">The Standard.</param>
    /// <param name="description">The Description.</param>
    /// <param name="isSuspended">if set to <c>true</c> [Suspended].</param>
    /// <param name="isRootKey">if set to <c>true</c> [_IsRootKey].</param>
    public RegKey(string name, string path, string hive, string standard, 
      string description, bool isSuspended, bool isRootKey)
    {
      this._Name = name;
      this._Path = path;
      this._Hive = hive;
      this._Standard = standard;
      this._Description = description;
      this._IsSuspended = isSuspended;
      this._IsRootKey = isRootKey;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Gets the extension and returns it.
    /// If Name is not the rootkey Name, then Name is like 'HKEY_CLASSES_ROOT\\.jpg\\ShellNew'.
    /// 'HKEY_CLASSES_ROOT' is Hive, '.jpg' is extension and 'ShellNew' Name.
    /// The extension will extracted from Name and returned.
    /// </summary>
    /// <returns></returns>
    public string GetExtension()
    {
      var result = Name;

      // Is not a RootKey?
      if (!_IsRootKey)
      {
        // For a nested key the extension is the second part of the path, e.g.
        // "HKEY_CLASSES_ROOT\.txt\ShellNew" splits into three parts and gives ".txt".
        var keyNames = _Path.Split("\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        // With one part or fewer, Name is kept as the extension.
        if (keyNames.Length > 1)
        {
          // e.g.: 'HKEY_CLASSES_ROOT\.txt\ShellNew' > '.txt'
          result = keyNames[1];
        }
      }

      return result;
    }

    /// <summary>
    /// Gets the Name without Hive.
    ///  E.g.: 'HKEY_CLASSES_ROOT\.jpg\ShellNew' ('HKEY_CLASSES_ROOT' Hive) returns '.jpg\ShellNew'.
    /// </summary>
    /// <returns></returns>
    public string GetNameWithoutHive()
    {
      // Strips the hive and backslash, e.g. "HKEY_CLASSES_ROOT\.jpg\ShellNew" gives
      // ".jpg\ShellNew"; a path with another hive comes back unchanged.
      return _Path.Replace(_Hive + @"\", "");
    }

    /// <summary>
    /// Gets the comparison.
    /// </summary>
    /// <returns></returns>
    public static Comparison<RegKey> GetComparisonName()
    {
      return delegate(RegKey r1, RegKey r2)
      {
        // Null names are allowed; the default comparer sorts null before any string.
        return Comparer<string>.Default.Compare(r1.Name, r2.Name);
      };
    }

    /// <summary>
    /// Gets the comparison by Description.
    /// </summary>
    /// <returns></returns>
    public static Comparison<RegKey> GetComparisonDescription()
    {
      return delegate(RegKey r1, RegKey r2)
      {
        // Null descriptions sort first, since the default string comparer places null before any
        // string.
        return Comparer<string>.Default.Compare(r1.Description, r2.Description);
      };
    }
    #endregion Methods
  }
}
