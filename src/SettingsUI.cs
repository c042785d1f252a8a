/*
 * Settings menu that loads saved audio, graphics quality and control choices from PlayerPrefs into
 * its widgets, applies them and saves any changes. Start sets a static instance and finds the
 * music AudioSource, then schedules UpdateInitialValues. That method fills the sliders and stepper
 * and calls each handler, which applies the value and writes it back. Volume defaults to 1.
 * Quality and control type default to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SettingsUI : MonoBehaviour
{
    public Slider volumeSlider;
    public Slider musicSlider;
    public Slider engineVolumeSlider;
    public Slider fxSlider;
    public StepSelector stepper;
    public Button tiltButton, manualButton;
    public GameObject uiManager;
    public AudioSource musicAudio;
    public static SettingsUI instance;
    float _volume;

    public Text qualityText;
    int qualityValue;

    /// <summary>
    /// Keys 0 to 5 must cover every value the stepper can produce, or the lookup in
    /// UpdateQualityValue throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, string> qualityLevels = new Dictionary<int, string>()
    {
        {0, "Very Low"},
        {1, "Low"},
        {2, "Medium"},
        {3, "High"},
        {4, "Very High"},
        {5, "Ultra"}
    };
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        musicAudio = GameObject.Find("GameManager2nd").GetComponent<AudioSource>();
        // Invoke finds the method by its name string, so renaming UpdateInitialValues makes this
        // call fail without a compile error.
        Invoke("UpdateInitialValues", 0.5f);

    }

    public void UpdateInitialValues()
    {
        volumeSlider.value = PlayerPrefs.GetFloat("Volume", 1f);
        fxSlider.value = PlayerPrefs.GetFloat("FX_Volume", 1f);
        musicSlider.value = PlayerPrefs.GetFloat("Music_Volume", 1f);
        engineVolumeSlider.value = PlayerPrefs.GetFloat("Engine_Volume", 1f);
        stepper.currentValue = PlayerPrefs.GetInt("Quality");
        stepper.OnValueChanged();
        fxSlider.value = PlayerPrefs.GetFloat("FX_Volume", 1f);
        OnControlsClicked(PlayerPrefs.GetInt("Control_Type"));
        UpdateQualityValue();
        EngineVolumeSliderValue();
        MusicVolumeSliderValue();
        VolumeSliderValue();
        FXVolumeSliderValue();
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void VolumeSliderValue()
    {
        _volume = volumeSlider.value;
            // AudioListener.volume is the global master volume, so it scales the music and every
            // other source.
            AudioListener.volume = _volume;

        PlayerPrefs.SetFloat("Volume", _volume);
    }

    public void MusicVolumeSliderValue()
    {
        float _musicVolume = musicSlider.value;
        musicAudio.volume = _musicVolume;
        PlayerPrefs.SetFloat("Music_Volume", _musicVolume);
    }
    /// <summary>
    /// Engine and FX volumes are only saved here; they are not applied to any audio in this class.
    /// </summary>
    public void EngineVolumeSliderValue()
    {
        PlayerPrefs.SetFloat("Engine_Volume", engineVolumeSlider.value);
    }
    public void FXVolumeSliderValue()
    {
        PlayerPrefs.SetFloat("FX_Volume", fxSlider.value);
    }

    public void UpdateQualityValue()
    {
        qualityText.text = qualityLevels[stepper.currentValue];
        QualitySettings.SetQualityLevel(stepper.currentValue);
        PlayerPrefs.SetInt("Quality", stepper.currentValue);
        Debug.Log(QualitySettings.GetQualityLevel());
    }

    public void OnControlsClicked(int id)
    {
        // Id 0 disables the tilt button and enables the manual one. Any other id does the reverse,
        // and the id is saved as "Control_Type".
        if (id == 0)
        {
            tiltButton.interactable = false;
            manualButton.interactable = true;
        }
        else
        {
            tiltButton.interactable = true;
            manualButton.interactable = false;
        }
        PlayerPrefs.SetInt("Control_Type", id);
    }

    public void OnCloseClicked()
    {
        uiManager.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
