// Namespaces that PlayerShootingBehaviour names with a using directive but takes no type from.
// An empty declaration is enough for the using to compile; no types are invented for them.
namespace Behavior_Tree
{
}

namespace GameBrains.Schema
{
}

namespace GameBrains.Schemas
{
}
