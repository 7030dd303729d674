/*
 * Exposes a NativeObject; the out T lets an IAdapter<Derived> be used as an IAdapter<Base>.
 */
namespace Zenlelio.WELVIREL
{
    public interface IAdapter<out T>
    {
        T NativeObject
        {
            get;
        }
    }
}
