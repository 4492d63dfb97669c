// Stand-in for the Simple Waypoint System asset (not its code): a mover whose motion is the host's part.
namespace SWS {
    public class splineMove : UnityEngine.MonoBehaviour { }
}
