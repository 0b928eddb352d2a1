/*
 * Rewrites the coin label every frame from the persistent player data's coin count.
 */
using UnityEngine;
using UnityEngine.UI;

public class totalCoins : MonoBehaviour
{
    public Text CoinText;

    void Update()
    {
        CoinText.text = "coins: " + PlayerData.persistentData.coins;
    }
}
