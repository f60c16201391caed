using UnityEngine;

/// <summary>
/// Other scripts raise a flag; Update plays that flag's clip once and clears it. Update also runs
/// while time is frozen, so the pause and score menus sound too.
/// </summary>
public class UISound : MonoBehaviour
{
    public static bool playButtonSound;
    public static bool playNextSound;
    public static bool playBuySound;
    public static bool playDeclineSound;
    public static bool playWinnerSound;
    public static bool playGameOverSound;

    public AudioClip buttonSound;
    public AudioClip nextSound;
    public AudioClip buySound;
    public AudioClip declineSound;
    public AudioClip winnerSound;
    public AudioClip gameOverSound;

    private AudioSource soundSource;

    void Start()
    {
        soundSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        playOnce(ref playButtonSound, buttonSound);
        playOnce(ref playNextSound, nextSound);
        playOnce(ref playBuySound, buySound);
        playOnce(ref playDeclineSound, declineSound);
        playOnce(ref playWinnerSound, winnerSound);
        playOnce(ref playGameOverSound, gameOverSound);
    }

    void playOnce(ref bool flag, AudioClip clip)
    {
        if (flag)
        {
            flag = false;
            soundSource.PlayOneShot(clip);
        }
    }
}
