// Stands in for NGUI's UICamera: remembers the interface object last touched (hoveredObject).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
}
