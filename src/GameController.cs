/*
 * An empty subclass of BaseController with no members of its own.
 */
using UnityEngine;

public class GameController :BaseController
{
}
