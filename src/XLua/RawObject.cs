/*
 * Lets a wrapper expose the underlying object it carries through Target.
 */
namespace XLua
{
    public interface RawObject
    {
        object Target { get; }
    }
}
