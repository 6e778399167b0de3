using System;

namespace MySQL.Utility.Structs
{
  /// <summary>
  /// Represents an icon in Windows.
  /// </summary>
  public struct IconInfo
  {
    /// <summary>
    /// Keep these fields in their declared order: a struct lays out sequentially by default, and
    /// native code fills it by position, so moving one shifts the rest.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "This field is part of an external struct.")]
    // ReSharper disable once NotAccessedField.Global
    public bool fIcon;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "This field is part of an external struct.")]
    // ReSharper disable once NotAccessedField.Global
    public int xHotspot;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "This field is part of an external struct.")]
    // ReSharper disable once NotAccessedField.Global
    public int yHotspot;

    /// <summary>
    /// IntPtr follows the process pointer width, 4 or 8 bytes, so the layout holds on both.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "This field is part of an external struct.")]
    // ReSharper disable once NotAccessedField.Global
    public IntPtr hbmMask;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "This field is part of an external struct.")]
    // ReSharper disable once NotAccessedField.Global
    public IntPtr hbmColor;
  }
}
