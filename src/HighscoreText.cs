/*
 * Shows the high score in one of several text slots chosen by digit count, and cycles the hue of
 * that slot, its icon and the menu buttons. SetText activates the matching slot and colors it at
 * once. UpdateColor is then called every frame in the menu and game over states, so the colors
 * keep shifting.
 */
using UnityEngine;

public class HighscoreText : MonoBehaviour
{
    public UnityEngine.UI.Image playButtonImage;
    public UnityEngine.UI.Image rateButtonImage;
    public UnityEngine.UI.Image shareButtonImage;
    public UnityEngine.UI.Image restartButtonImage;
    public UnityEngine.UI.Image leaderboardButtonImage;

    public UnityEngine.UI.Text[] texts;
    public UnityEngine.UI.Image[] icons;

    public int CurrentActive;
    public Color source;

    HSBColor c;
    bool init;

    public void UpdateColor()
    {
        // The HSB color comes from source only on the first call; later calls keep building on the
        // stored hue.
        if (!init)
        {
            c = new HSBColor(source);
        }
        init = true;

        // The hue moves 0.005 per call and wraps at 1, a full cycle every 200 calls; saturation
        // swings between 0.4 and 0.7.
        c.h = (c.h + 0.005f) % 1f;
        c.s = Mathf.PingPong(Time.timeSinceLevelLoad * 0.3f, 0.3f) + 0.4f;

        Color color = c.ToColor();

        texts[CurrentActive].color = color;
        icons[CurrentActive].color = color;

        playButtonImage.color = color;
        rateButtonImage.color = color;
        shareButtonImage.color = color;
        restartButtonImage.color = color;
        leaderboardButtonImage.color = color;
    }

    public void SetText(int num)
    {
        num = Mathf.Max(num, 0);

        int activeID = -1;
        // Counts digits minus one: 4520 gives 3. For 0 the loop never runs, and the -1 is clamped
        // to slot 0; numbers longer than the slot count use the last slot.
        for (int n = num; n > 0; n = n / 10)
        {
            activeID++;
        }

        activeID = Mathf.Clamp(activeID, 0, texts.Length - 1);

        for (int i = 0; i < texts.Length; i++)
        {
            if (i == activeID)
            {
                texts[i].gameObject.SetActive(true);
                icons[i].gameObject.SetActive(true);
                texts[i].text = Util.GetNumberString(num);
                CurrentActive = activeID;
            }
            else
            {
                texts[i].gameObject.SetActive(false);
                icons[i].gameObject.SetActive(false);
            }
        }

        UpdateColor();
    }
}
