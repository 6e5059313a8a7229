/*
 * Pulls each collider on the coin layer within CollectRadius toward the player's ship. Once a
 * pulled item comes within DisappearRadius, it spawns a pickup effect, dispatches a coin or bonus
 * event to both the item and Game.GameObject, and destroys the item. Each pull runs as a separate
 * coroutine hosted on Game.Money.
 */
using UnityEngine;
using System.Collections;

public class CoinMagnet : MonoBehaviour
{
    [SerializeField] private LayerMask CoinLayer;
    [SerializeField] public float CollectRadius;
    [SerializeField] private float CollectSpeed;
    [SerializeField] private GameObject CoinCollectEffect;
    [SerializeField] private GameObject PowerUpCollectEffect;
    [SerializeField] private float DisappearRadius;

    private void Update()
    {
        foreach (var coin in Physics.OverlapSphere(transform.position, CollectRadius, CoinLayer))
            CustomCoroutinePerformer.PerformCoroutine(Game.Money, Collect(coin));
    }

    IEnumerator Collect(Collider coin) {
        coin.GetComponent<Rigidbody>().isKinematic = true;
        // A disabled collider is no longer found by OverlapSphere, so Update starts only one pull
        // per coin.
        coin.GetComponent<Collider>().enabled = false;				

        Vector3 direction;
        // Moves first and tests after the yield, so the item always takes at least one step and
        // the distance is checked against the ship's latest position.
        do
        {
            coin.transform.position = Vector3.MoveTowards(coin.transform.position, Game.Player.Ship.transform.position, CollectSpeed * Time.deltaTime);
            yield return null;
            direction = coin.transform.position - Game.Player.Ship.transform.position;
        } while(direction.sqrMagnitude > DisappearRadius * DisappearRadius);
        
        // Items without a Coin component count as power-ups, unless their name contains BonusCoin,
        // in which case they are handled as coins.
        if(coin.GetComponent<Coin>() == null && !coin.name.Contains("BonusCoin")) {
            Instantiate(PowerUpCollectEffect, coin.transform.position + Vector3.back * 10f, Quaternion.identity);
            NEvent.Dispatch<GetBonusEvent>(coin, GetBonusEvent.E);
            NEvent.Dispatch<GetBonusEvent>(Game.GameObject, GetBonusEvent.E);
        }
        else {
            Instantiate(CoinCollectEffect, coin.transform.position + Vector3.back * 10f, Quaternion.identity);
            NEvent.Dispatch<GetCoinEvent>(coin, GetCoinEvent.E);
            NEvent.Dispatch<GetCoinEvent>(Game.GameObject, GetCoinEvent.E);
        }
        Destroy(coin.gameObject);
    }
}
