/*
 * Declares one parameterless method, UpdateUnitConversions, for implementing types to provide.
 */
namespace Keyboard.Public.Classes
{
    public interface IF_UnitConversions
    {
        void UpdateUnitConversions();
    }
}
