using UnityEngine;

// The tech tree viewer of the menu.
public class Wars_TechTree : MonoBehaviour
{
	public void LoadTechTree(int nation)
	{
	}
}
