using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level select panel: a level's button is interactable once the saved profile's XP reaches the
/// level's xpRequired, or when everything is unlocked.
/// </summary>
public class LevelSelection : MonoBehaviour
{
    public Profile profile;
    public LevelData[] levels;
    public Button[] levelButtons;

    public void CheckUnlock()
    {
        profile.LoadData();
        for (int i = 0; i < levels.Length; i++)
        {
            levelButtons[i].interactable = profile.allUnlocked || profile.xp >= levels[i].xpRequired;
        }
    }
}
