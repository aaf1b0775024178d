using UnityEngine;
using System.Collections.Generic;

// A ship steered and fought by the computer.
public class Wars_AIObject : MonoBehaviour
{
	public int aiLevel;
	public int aiBehaviour;
	public Wars_ShipLocalValue master;

	public void Initialize(Wars_ShipLocalValue self, List<Wars_ShipLocalValue> enemies, float originX, float originZ, Wars_LanguageData dialogue)
	{
	}
}
