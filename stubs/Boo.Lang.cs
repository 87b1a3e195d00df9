// Stand-in for the Boo.Lang library: WalkCollider names the namespace and uses nothing from it.
namespace Boo.Lang {
}
