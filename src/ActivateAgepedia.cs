using UnityEngine;

/// <summary>
/// Opens the element's page of the in-game encyclopedia when clicked, while enabled.
/// </summary>
public class ActivateAgepedia : MonoBehaviour
{
}
