/*
 * Defines an attribute with four settable string properties for English and Russian short
 * descriptions and detailed-description prefixes, so each can be given as a named argument where
 * the attribute is applied.
 */
using System;
using System.Runtime.CompilerServices;

namespace CalsaLia.Common
{
  /// <summary>
  /// Attribute carrying English and Russian short descriptions plus detailed-description prefixes;
  /// the fields only back the four properties.
  /// </summary>
  public class MultiLangDescriptionAttribute : Attribute
  {
    /// <summary>
    /// All four fields stay null unless set, because no constructor or initializer assigns them.
    /// </summary>
    private string engDes;
    private string rusDes;
    private string engDetailedDesPrefix;
    private string rusDetailedDesPrevix;

    public string EngDes
    {
      [MethodImpl]
      get
      {
        return engDes;
      }
      [MethodImpl]
      set
      {
        engDes = value;
      }
    }

    public string RusDes
    {
      [MethodImpl]
      get
      {
        return rusDes;
      }
      [MethodImpl]
      set
      {
        rusDes = value;
      }
    }

    public string EngDetailedDesPrefix
    {
      [MethodImpl]
      get
      {
        return engDetailedDesPrefix;
      }
      [MethodImpl]
      set
      {
        engDetailedDesPrefix = value;
      }
    }

    /// <summary>
    /// The value passes through unchanged, with no trimming and no fallback to the English prefix
    /// when it is null.
    /// </summary>
    public string RusDetailedDesPrevix
    {
      [MethodImpl]
      get
      {
        return rusDetailedDesPrevix;
      }
      [MethodImpl]
      set
      {
        rusDetailedDesPrevix = value;
      }
    }
  }
}
