/// <summary>
/// Implementers clear the data they hold when CleanUpData is called.
/// </summary>
public interface InstanceInterFace
{
    void CleanUpData();
}
