using UnityEngine;
using UnityEngine.UI;

public class playerHealth : MonoBehaviour
{
    public float currentHealth;
    public float maxHealth;

    public Slider playerHealthBar;

    void Start()
    {
        currentHealth = maxHealth;

        playerHealthBar.maxValue = maxHealth;
        playerHealthBar.value = currentHealth;
    }

    /// <summary>
    /// Called after a hit has lowered currentHealth, so the health bar shows the new value.
    /// </summary>
    public void OnPlayerHit()
    {
        playerHealthBar.value = currentHealth;
    }
}
