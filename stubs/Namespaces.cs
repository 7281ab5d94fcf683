// Stand-in for two add-on namespaces that the scripts name in using lines and take nothing from:
// HOTween's (GameUtils) and 2D Toolkit's tile maps (CounterController).
namespace Holoville.HOTween
{
}

namespace tk2dRuntime.TileMap
{
}
