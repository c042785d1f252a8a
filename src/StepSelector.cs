using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StepSelector : MonoBehaviour
{
    public int maxValue; //maximum value it can reach
    public int currentValue; // current value stored
    public int minValue; // minimum value it can reach

    /*If multiple buttons needed to see if the game
     * has reached the maximum value they must all need this script
     */
    public Button minusButton; // negative button
    public Button plusButton; // plus button

    public UnityEvent onValueChanged; // any event that needs to happen on value change
    // Start is called before the first frame update
    private void Start()
    {
        // Only the minus button is checked here, so a starting value equal to maxValue leaves plus
        // enabled until the first change.
        if (currentValue == minValue)
        {
            minusButton.interactable = false;
        }
    }

    /* This function is used to check if the current value
     * reaches maximum or minimum value
     */
    public void OnValueChanged()
    {
        // Listeners run before the buttons are updated, so they see the new currentValue but the
        // old interactable states.
        onValueChanged.Invoke();
        if (currentValue == maxValue)
        {
            plusButton.interactable = false;
            minusButton.interactable = true;
        }
        else if (currentValue == minValue)
        {
            minusButton.interactable = false;
            plusButton.interactable = true;
        }
        else
        {
            minusButton.interactable = true;
            plusButton.interactable = true;
        }
    }

   /* This is assigned to the plus button
    */
    public void OnPlusClicked()
    {
        // A click at the limit changes nothing and does not fire onValueChanged.
        if (currentValue < maxValue)
        {
            currentValue++;
            OnValueChanged();
        }
    }
    /* This is assigned to the minus button
    */
    public void OnMinusClicked()
    {
        if (currentValue > minValue)
        {
            currentValue--;
            OnValueChanged();
        }

    }
}
