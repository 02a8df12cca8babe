using UnityEngine;
using Syrolin;

/// <summary>
/// Ingame toolbar to place and delete elements
/// </summary>
public class Toolbar : MonoBehaviour
{
}
