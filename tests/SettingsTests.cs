/*
 * Checks how the settings panel loads saved values, how its sliders and buttons apply and save
 * changes, and how the StepSelector behind the quality setting works. Settings() creates every
 * public Slider of SettingsUI by reflection, links the stepper's change event to
 * UpdateQualityValue, and advances one frame. Saved values reach the controls only after a further
 * half second. That delayed load reads whatever preferences were written before Settings() was
 * called.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : EngineTest
{
    static StepSelector Stepper(int max)
    {
        var stepper = Add<StepSelector>("Quality Stepper");
        stepper.maxValue = max;
        stepper.minusButton = Add<Button>("Minus");
        stepper.plusButton = Add<Button>("Plus");
        return stepper;
    }

    SettingsUI Settings()
    {
        Add<AudioSource>("GameManager2nd");
        var settings = Add<SettingsUI>("Settings UI");
        foreach (var f in typeof(SettingsUI).GetFields().Where(f => f.FieldType == typeof(Slider)))
            f.SetValue(settings, Add<Slider>(f.Name));
        settings.stepper = Stepper(5);
        // Links stepper changes to the quality setting, which the tests read through
        // QualitySettings and qualityText.
        settings.stepper.onValueChanged.AddListener(settings.UpdateQualityValue);
        settings.tiltButton = Add<Button>("Tilt");
        settings.manualButton = Add<Button>("Manual");
        settings.qualityText = Add<Text>("Quality");
        settings.uiManager = Make("Main Menu UI", false);
        Host.Frame();
        return settings;
    }

    [Fact]
    public void SavedSettingsLoadHalfASecondAfterStart()
    {
        PlayerPrefs.SetFloat("Volume", 0.4f);
        PlayerPrefs.SetFloat("Music_Volume", 0.3f);
        PlayerPrefs.SetInt("Quality", 5);
        PlayerPrefs.SetInt("Control_Type", 1);
        var settings = Settings();
        // Right after start the volume slider still reads 0; the saved 0.4 arrives only once half
        // a second has run.
        Assert.Equal(0f, settings.volumeSlider.value);

        Host.Run(0.5f);
        Assert.Equal(0.4f, settings.volumeSlider.value);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.3f, settings.musicAudio.volume);
        // A saved quality of 5, the stepper's maximum, shows as Ultra and disables the plus
        // button, and one minus click sets quality level 4. A saved Control_Type of 1 leaves the
        // manual button disabled and tilt enabled.
        Assert.Equal("Ultra", settings.qualityText.text);
        Assert.False(settings.stepper.plusButton.interactable);
        settings.stepper.OnMinusClicked();
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.False(settings.manualButton.interactable);
        Assert.True(settings.tiltButton.interactable);
    }

    [Fact]
    public void AFirstStartIsAtFullVolumeAndChangesApplyAndSaveAndCloseReturnsToTheMenu()
    {
        var settings = Settings();
        Host.Run(0.5f);
        // With nothing saved, the volumes start at 1 and the volume is written back to
        // PlayerPrefs.
        Assert.Equal(1f, settings.engineVolumeSlider.value);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Volume"));
        settings.fxSlider.value = 0.2f;
        settings.FXVolumeSliderValue();
        settings.engineVolumeSlider.value = 0.6f;
        settings.EngineVolumeSliderValue();
        settings.stepper.OnPlusClicked();
        settings.OnControlsClicked(0);

        Assert.Equal(0.2f, PlayerPrefs.GetFloat("FX_Volume"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("Engine_Volume"));
        // One plus click from 0 gives quality 1, shown as Low and saved. Choosing control 0
        // disables the tilt button.
        Assert.Equal("Low", settings.qualityText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Quality"));
        Assert.Equal(0, PlayerPrefs.GetInt("Control_Type"));
        Assert.False(settings.tiltButton.interactable);

        settings.OnCloseClicked();
        Assert.True(settings.uiManager.activeSelf);
        Assert.False(settings.gameObject.activeSelf);
    }

    [Fact]
    public void TheStepperStopsAtItsLimitsAndDisablesTheButtonThere()
    {
        var stepper = Stepper(2);
        int changes = 0;
        stepper.onValueChanged.AddListener(() => changes++);
        Host.Frame();
        // The stepper starts at 0, so minus is disabled from the first frame.
        Assert.False(stepper.minusButton.interactable);

        stepper.OnPlusClicked();
        Assert.True(stepper.minusButton.interactable);
        stepper.OnPlusClicked();
        stepper.OnPlusClicked();
        // With a maximum of 2, the third plus click is ignored and fires no change, so changes is
        // 2. Three minus clicks then fire two more changes and end at 0, with minus disabled and
        // plus enabled.
        Assert.Equal(2, stepper.currentValue);
        Assert.Equal(2, changes);
        Assert.False(stepper.plusButton.interactable);

        stepper.OnMinusClicked();
        stepper.OnMinusClicked();
        stepper.OnMinusClicked();
        Assert.Equal(0, stepper.currentValue);
        Assert.Equal(4, changes);
        Assert.False(stepper.minusButton.interactable);
        Assert.True(stepper.plusButton.interactable);
    }
}
