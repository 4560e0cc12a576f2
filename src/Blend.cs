public enum Blend
{
    /// <summary>
    /// Override is 0, so an unset Blend field means Override.
    /// </summary>
    Override,
    Add,
    Multiply,
}
