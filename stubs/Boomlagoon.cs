// Stand-in for the Boomlagoon JSON library: only its using is in the code.
namespace Boomlagoon.JSON
{
}
