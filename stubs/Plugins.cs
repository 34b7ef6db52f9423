// Stand-ins for the DOTween and AdMob plug-ins: empty namespaces, because Powerup.cs imports them
// and calls nothing in them.
namespace DG.Tweening { }

namespace admob { }
