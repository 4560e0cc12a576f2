namespace Bundle
{
    /// <summary>
    /// Kinds of asset the loader is asked for: a font, or a ScriptableObject data asset.
    /// </summary>
    public enum LoadBundleType
    {
        ttf,
        asset,
    }
}
