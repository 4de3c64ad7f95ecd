/*
 * Tracks player health and armor. An enemy bullet collision calls PlayerDamaged(5), which takes 5
 * from the stored armor while any remains and otherwise lowers CurrentHealth. Health at zero or
 * below flags death on the GUI controller. Each frame, Update redraws the health bar fill, colour
 * and text. FncHeal spends one stored aid to restore full health.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDamage : MonoBehaviour
{
    private Gc_GuiController Gc_GuiControllerScript;
    public float MaxHealth = 100.0f;
    public Text HealthText;
    public float CurrentHealth;
    public Image VisualHealth;
    private float MinXValue;
    private float MaxXValue;
    /// <summary>
    /// Loaded from the pref in Awake. Each hit decrements this copy and writes it back to the pref.
    /// </summary>
    private int CurrentArmorStrength;

    void Awake()
    {
        Gc_GuiControllerScript = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<Gc_GuiController>();
        CurrentArmorStrength = PlayerPrefs.GetInt(Names.NumberOfArmorStrength);
    }

    void Update()
    {
        // Divides by a fixed 100, not MaxHealth. For example, 75 health gives a fill of 0.75.
        VisualHealth.fillAmount = CurrentHealth / 100;
        HandleHealth();
    }

    public void PlayerDamaged(float damage)
    {
             // While stored armor is above 0, a hit costs 5 armor and no health. For example,
             // armor 12 goes to 7, then 2, then -3, and only the next hit lowers health.
             if (PlayerPrefs.GetInt(Names.NumberOfArmorStrength) <= 0)
             {
                 CurrentHealth -= damage;
             }
             else if (PlayerPrefs.GetInt(Names.NumberOfArmorStrength) > 0)
             {
                 CurrentArmorStrength -= 5;
                 PlayerPrefs.SetInt(Names.NumberOfArmorStrength, CurrentArmorStrength);
                 Gc_GuiControllerScript.GoText_Armor.GetComponent<Text>().text = PlayerPrefs.GetInt(Names.NumberOfArmorStrength).ToString();
             }
        
        //Player Dead
        if (CurrentHealth <= 0)
        {
            Gc_GuiControllerScript.PlayerIsDead = true;
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.collider.tag == Tags.bulletEnemy)
        {
            PlayerDamaged(5);
        }
    }
    void HandleHealth()
    {
        HealthText.text = "Health: " + CurrentHealth;
        if (CurrentHealth > MaxHealth / 2)
        {
            // Above half health, red rises from 0 at full to 255 at half while green stays 255.
            // For example, 75 of 100 maps to about 127 red. Below half, red stays 255 and green
            // falls to 0 at zero health.
            VisualHealth.color = new Color32((byte)MapValues(CurrentHealth, MaxHealth / 2, MaxHealth, 255, 0), 255, 0, 255);
        }
        else
        {
            VisualHealth.color = new Color32(255, (byte)MapValues(CurrentHealth, 0, MaxHealth / 2, 0, 255), 0, 255);
        }
    }

    /// <summary>
    /// Maps x linearly from the range inMin..inMax to the range outMin..outMax.
    /// </summary>
    float MapValues(float x, float inMin, float inMax, float outMin, float outMax)
    {
        return (x - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }

    public void FncHeal()
    {
        // Needs at least one aid and health below 100. It uses one aid, heals to MaxHealth and
        // refreshes the aid count text.
        if (PlayerPrefs.GetInt(Names.NumberOfAids) > 0 && CurrentHealth < 100)
        {
            CurrentHealth = MaxHealth;
            PlayerPrefs.SetInt(Names.NumberOfAids, PlayerPrefs.GetInt(Names.NumberOfAids) - 1);
            Gc_GuiControllerScript.GoText_Aid.GetComponent<Text>().text = PlayerPrefs.GetInt(Names.NumberOfAids).ToString();
        }
    }
    
}
