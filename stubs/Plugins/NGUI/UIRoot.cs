// Stand-in for NGUI's UIRoot: marks the root object of the UI.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
