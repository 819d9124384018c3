namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content shown in a font of its own, which a copied cell style carries.
    /// </summary>
    public interface IHasFontOptionsViewModel
    {
    }
}
