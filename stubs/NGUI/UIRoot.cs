// Stand-in for NGUI 2.x's UIRoot: marks the top of a UI hierarchy; it scales nothing here.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
