// Stand-in for the DOTween and ootii message libraries: ItemManager names their namespaces and
// calls nothing in them.
namespace DG.Tweening
{
}

namespace com.ootii.Messages
{
}
