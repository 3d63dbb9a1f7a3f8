using UnityEngine;

/// <summary>
/// Marks a pack button; the shop and menu views switch it on again when they refresh.
/// </summary>
public class CheckIAP : MonoBehaviour
{
}
