/*
 * Map converts a value from one type to another; Update takes a source and a destination of the
 * same type.
 */
namespace Library.Infrastructure
{
    public interface IMapper
    {
        TDest Map<TSrc, TDest>(TSrc source);

        T Update<T>(T source, T destination);
    }
}
