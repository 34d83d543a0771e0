/*
 * Start and end access shared by entities, extended by a generic contract whose Translate and
 * Reverse return the implementing type T.
 */
using CommonToolsLibrary;
using DXFConversion.Entities.Extensions;

namespace DXFConversion.Entities.Interfaces
{
    public interface EntityStartStopInterface
    {
        Point Start { get; }
        Point End { get; }
    }

    public interface EntityInterface<T> : EntityStartStopInterface
    {
        T Translate(double offsetX, double offsetY);
        T Reverse();
    }
}
