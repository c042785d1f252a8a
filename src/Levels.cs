using UnityEngine;

public class Levels : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

/// <summary>
/// Serializable so Unity can show and store its fields.
/// </summary>
[System.Serializable]
public class LevelData
{
  public int numberOfLevels;
  public bool[] isLevelLocked;
  public int levelID;
  public int xpRequired;
}
