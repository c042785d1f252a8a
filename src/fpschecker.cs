/*
 * Cycles the vehicle behavior type in the shared RCC settings through six modes each time a button
 * calls buttonFunc, and shows the chosen mode's name in a UI text. Update also keeps a smoothed
 * per-frame time.
 */
using UnityEngine;
using UnityEngine.UI;

public class fpschecker : MonoBehaviour
{
    float deltaTime = 0.0f;
    public RCC_Settings rccsettings;
    public Text controlMode;
    /// <summary>
    /// Position in the cycle, 1 to 6. buttonFunc applies the mode for the current value, then
    /// advances it. Fractional values or values outside 1 to 6 match no branch, so a press does
    /// nothing.
    /// </summary>
    public float counter=1;

    // Use this for initialization
    void Start()
    {
        counter = 1;
        // Starts in Drift, but the label is not set here.
        rccsettings.behaviorType = RCC_Settings.BehaviorType.Drift;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the average 10% toward the latest frame time; for example, an average of 0.02 and
        // a frame of 0.03 give 0.021.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    public void buttonFunc()
    {
        if (counter == 1)
        {
            rccsettings.behaviorType = RCC_Settings.BehaviorType.Drift;
            counter = counter +1;
            controlMode.text = "DRIFT";
        }
        else if (counter == 2)
         {
            rccsettings.behaviorType = RCC_Settings.BehaviorType.Custom;
            counter = counter +1;
               controlMode.text = "CUSTOM";
         }
        else if (counter == 3)
         {
               rccsettings.behaviorType = RCC_Settings.BehaviorType.Racing;
            counter = counter +1;
               controlMode.text = "RACING";
        }
        else if (counter == 4)
        {
            rccsettings.behaviorType = RCC_Settings.BehaviorType.SemiArcade;
            counter = counter +1;
            controlMode.text = "SEMI-ARCADE";
            }
         else if (counter == 5)
          {
              rccsettings.behaviorType = RCC_Settings.BehaviorType.Simulator;
            counter = counter +1;
            controlMode.text = "SIMULATOR";
             }
        else if (counter == 6)
        {
            rccsettings.behaviorType = RCC_Settings.BehaviorType.Fun;
            // Wraps back, so the next press applies Drift again.
            counter = 1;
            controlMode.text = "FUN";
        }
      



    }

}
