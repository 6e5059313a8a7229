/*
 * Removes its game object at Awake unless cheats are enabled.
 */
using UnityEngine;

public class CheatObject : MonoBehaviour
{
    void Awake()
    {
        if (!Game.Cheat.EnableCheats)
        {
            Destroy(gameObject);
        }
    }
}
