// Only imported (Optimalisation.cs); no command class is used.
namespace DXFConversion.Entities.Commands
{
}
