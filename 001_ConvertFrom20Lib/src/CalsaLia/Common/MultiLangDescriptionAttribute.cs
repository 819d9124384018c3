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
    private string bl;
    private string bm;
    private string bn;
    private string bo;

    public string EngDes
    {
      [MethodImpl]
      get
      {
        return bl;
      }
      [MethodImpl]
      set
      {
        bl = value;
      }
    }

    public string RusDes
    {
      [MethodImpl]
      get
      {
        return bm;
      }
      [MethodImpl]
      set
      {
        bm = value;
      }
    }

    public string EngDetailedDesPrefix
    {
      [MethodImpl]
      get
      {
        return bn;
      }
      [MethodImpl]
      set
      {
        bn = value;
      }
    }

    public string RusDetailedDesPrevix
    {
      [MethodImpl]
      get
      {
        return bo;
      }
      [MethodImpl]
      set
      {
        bo = value;
      }
    }
  }
}
