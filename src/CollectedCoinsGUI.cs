/*
 * Displays the avatar's collected coins as a base value plus a pending "+N" gain. The gain is
 * folded into the base once plusTimeout seconds pass without new coins. Text refreshes are
 * throttled by real time.
 */
using UnityEngine;

public class CollectedCoinsGUI : MonoBehaviour
{
    private const float MAX_UPDATE_RATE = 20.0f;

    private GUI3DText text;

    private int lastCoins;

    public float plusTimeout = 1.0f;

    private float lastUpdateTime;
    private float lastShowCoinsPlusTime;

    private int lastShowCoinsBase;
    private int lastShowCoinsPlus;


    private void Awake()
    {
        text = GetComponent<GUI3DText>();
        lastCoins = 0;
        text.Text = "0";
    }

    private void Update()
    {
        // The countdown runs every frame, even with no avatar, so a pending gain can expire
        // meanwhile.
        lastShowCoinsPlusTime -= Time.deltaTime;

        if (!CharHelper.GetAvatar())
        {
            // No avatar found
            return;
        }

        int coins = CharHelper.GetAvatar().flags.collectedCoins;

        if (lastCoins != coins || (lastShowCoinsPlus != 0 && lastShowCoinsPlusTime < 0))
        {
            // At most one refresh per 1/20 s of real time. A throttled frame leaves lastCoins
            // unchanged, so the change is picked up on the next allowed frame.
            if (Time.realtimeSinceStartup - lastUpdateTime > 1 / MAX_UPDATE_RATE)
            {
                lastUpdateTime = Time.realtimeSinceStartup;

                // Calculate coins added
                if (coins > lastCoins)
                {
                    // Gains add up while coins keep arriving: base 100, then +3 and +2 within the
                    // timeout shows "100 +5", and after it ends "105".
                    lastShowCoinsPlus += coins - lastCoins;
                    lastShowCoinsPlusTime = plusTimeout;
                }
                else if (coins < lastCoins)
                {
                    // Refresh coins base value
                    lastShowCoinsBase = coins;
                    lastShowCoinsPlus = 0;
                    lastShowCoinsPlusTime = 0;
                }
                else if (lastShowCoinsPlusTime < 0)
                {
                    // Plus timeout ended
                    lastShowCoinsBase = coins;
                    lastShowCoinsPlus = 0;
                }

                if (lastShowCoinsPlus > 0)
                {
                    text.Text = string.Format("{0} +{1}", lastShowCoinsBase, lastShowCoinsPlus);
                }
                else
                {
                    text.Text = lastShowCoinsBase.ToString();
                }

                lastCoins = coins;
            }
        }
    }
}
