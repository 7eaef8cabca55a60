using UnityEngine;

/// <summary>
/// Starts the cross promotion service for the game.
/// </summary>
public class CrossPromoWrapper : MonoBehaviour
{
    public void Init()
    {
        CrossPromo.CrossPromo.Init();
    }
}
