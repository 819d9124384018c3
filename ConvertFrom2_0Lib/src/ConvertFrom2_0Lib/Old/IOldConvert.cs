namespace ConvertFrom2_0Lib.Old
{
  /// <summary>
  /// An object of the old 2.0 model that turns itself into its counterpart of the current model.
  /// </summary>
  public interface IOldConvert<TNew>
  {
    TNew Convert();
  }
}
