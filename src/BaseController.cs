using UnityEngine;

/// <summary>
/// Base of the game's controllers; GameController derives from it.
/// </summary>
public class BaseController : MonoBehaviour
{
}
