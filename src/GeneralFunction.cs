using UnityEngine;

public class GeneralFunction : MonoBehaviour
{
    public static GeneralFunction intance;

    /// <summary>
    /// Money icons by money type, set in the scene.
    /// </summary>
    public Sprite[] moneyTextSprs;

    void Awake()
    {
        intance = this;
    }
}
