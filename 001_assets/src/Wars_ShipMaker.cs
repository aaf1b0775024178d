/*
 * A component with no behaviour of its own; it only holds a public, Inspector-editable array of
 * GUIText markers.
 */
using UnityEngine;
public class Wars_ShipMaker : MonoBehaviour
{
    public GUIText[] markers;
}
