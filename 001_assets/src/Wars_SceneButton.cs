// The button kinds a scene's hit test reports (Wars_SceneElements: 3 for the scene's own click buttons).
public class Wars_SceneButton
{
	public enum Type
	{
		FleetBoard = 3,
	}
}
