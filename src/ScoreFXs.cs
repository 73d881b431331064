/*
 * Shows a floating score popup: callers set a score, optionally with a multiplier and an
 * effectiveness level, and the text, color and sound follow from those values. The overloads that
 * take an effectiveness level first reload the localized labels from PlayerPrefs, then pick a
 * label and a color by level, then play the clip whose index equals the level. Update reads the
 * RectTransform that Start caches, and Unity runs Start before the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreFXs : MonoBehaviour
{
    /// <summary>
    /// Holds the last score shown; each SetScore or SetDarknessScore call overwrites it.
    /// </summary>
    public int score = 0;
    public Text textScore;
    private RectTransform rectTransform;

    /// <summary>
    /// Refreshed from PlayerPrefs on each ChangeLanguaje call and not read anywhere else here.
    /// </summary>
    private int currentLanguage;

    private string superEffectiveText;
    private string notVeryEffectiveText;
    /// <summary>
    /// Forms the second text line; a level outside 0 to 2 matches no case and keeps whatever an
    /// earlier call stored.
    /// </summary>
    private string completeEffectiveString;

    /// <summary>
    /// Indexed directly by the effectiveness level, so levels 0 to 2 need at least three clips.
    /// </summary>
    public AudioClip[] allClips;
    public PlaySound soundPlayer;

    /// <summary>
    /// Update compares this against localPosition.y, which is in the parent's local space.
    /// </summary>
    public int limitY = 100;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Removed on the first frame its local y is limitY or more; the popup has to be moved upward
        // elsewhere for this to fire.
        if(rectTransform.localPosition.y >= limitY)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Writes only the plus sign and the score, so 50 shows "+50"; color and sound stay as they
    /// were.
    /// </summary>
    public void SetScore(int newScore)
    {

        score = newScore;
        textScore.text = "+" + score;
    }

    public void SetScore(int newScore, int effectivity)
    {
        ChangeLanguaje();
        score = newScore;

        // Starting from the current color keeps its alpha, because only the RGB channels are
        // replaced.
        Color textColor = textScore.color;

        switch (effectivity)
        {
            case 0: //Not effective
                completeEffectiveString = notVeryEffectiveText;
                textColor.r = 0.14f;
                textColor.g = 0.32f;
                textColor.b = 0.81f;
                break;

            case 1: //Neutral
                completeEffectiveString = string.Empty;
                textColor.r = 0.58f;
                textColor.g = 0.58f;
                textColor.b = 0.58f;
                break;

            case 2: //Super Effective
                completeEffectiveString = superEffectiveText;
                textColor.r = 0.81f;
                textColor.g = 0.14f;
                textColor.b = 0.22f;
                break;
        }

        textScore.color = textColor;
        textScore.text = "+" + score + "\n" + completeEffectiveString;

        // Runs after the text and color are set, so an index past the array end throws only once
        // the popup has already been updated.
        soundPlayer.PlayClip(allClips[effectivity]);

    }

    /// <summary>
    /// Appends the multiplier without applying it, so a score of 30 with a multiplier of 4 shows
    /// "+30 x 4".
    /// </summary>
    public void SetDarknessScore(int newScore, int multiplicator)
    {
        score = newScore;
        
        textScore.text = "+" + score + " x " + multiplicator;
    }

    /// <summary>
    /// Handles the level the same way as the two-argument SetScore, with " x multiplicator" placed
    /// before the line break.
    /// </summary>
    public void SetDarknessScore(int newScore, int multiplicator, int effectivity)
    {
        ChangeLanguaje();
        score = newScore;

        Color textColor = textScore.color;

        switch (effectivity)
        {
            case 0: //Not effective
                completeEffectiveString = notVeryEffectiveText;
                textColor.r = 0.14f;
                textColor.g = 0.32f;
                textColor.b = 0.81f;
                break;

            case 1: //Neutral
                completeEffectiveString = string.Empty;
                textColor.r = 0.58f;
                textColor.g = 0.58f;
                textColor.b = 0.58f;
                break;

            case 2: //Super Effective
                completeEffectiveString = superEffectiveText;
                textColor.r = 0.81f;
                textColor.g = 0.14f;
                textColor.b = 0.22f;
                break;
        }

        textScore.color = textColor;
        textScore.text = "+" + score + " x " + multiplicator + "\n" + completeEffectiveString;

        soundPlayer.PlayClip(allClips[effectivity]);

    }

    public void ChangeLanguaje()
    {
        // GetInt returns 0 when the key is unset, which selects the first case.
        currentLanguage = PlayerPrefs.GetInt("CurrentLanguage");

        switch (currentLanguage)
        {
            case 0: //English
                superEffectiveText = "EFFECTIVE";
                notVeryEffectiveText = "NOT EFFECTIVE";
                break;

            case 1: //Spanish
                superEffectiveText = "EFECTIVO";
                notVeryEffectiveText = "NO EFECTIVO";
                break;

            case 2: //Japones
                superEffectiveText = "現金";
                notVeryEffectiveText = "効果がない";
                break;

            case 3: //Portugues
                superEffectiveText = "EFECTIVO";
                notVeryEffectiveText = "NÃO EFECTIVO";
                break;

            // For an unknown language value, the labels keep the values from the last call, or
            // stay null if none were ever loaded.
            default:
                break;
        }
    }
}
