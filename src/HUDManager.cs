using UnityEngine;

/// <summary>
/// The in-game HUD; GlobalPlayerHealth writes the health through it.
/// </summary>
public class HUDManager : MonoBehaviour
{
    public static HUDManager instance;

    public UILabel healthLabel;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void SetHealth(string passedHealth)
    {
        healthLabel.text = passedHealth;
    }
}
