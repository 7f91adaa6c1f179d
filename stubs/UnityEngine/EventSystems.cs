// Stand-in for the Unity engine, not the engine: LastLevel only names this namespace.
namespace UnityEngine.EventSystems {
	public class EventSystem : Component {
	}
}
