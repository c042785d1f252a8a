/*
 * Highlights one of four upgrade stat tabs (acceleration, top speed, handling, nitro) by swapping
 * sprites on their icon and bar images. Each click handler sets its own icon and bar to the
 * selected sprites and resets the other three to their unselected ones, so only one tab looks
 * selected at a time. Start preselects acceleration.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwapUpgrades : MonoBehaviour
{
    /// <summary>
    /// These unselected icon sprites are restored to the icons of tabs that lose selection.
    /// </summary>
    public Sprite accelerationOriginal;
    public Sprite topSpeedOriginal;
    public Sprite handlingOriginal;
    public Sprite nitroOriginal;
    public Image AccelerationImage;//Icons Images
    public Image topSpeedImage;
    public Image handlingImage;
    public Image nitroImage;
    /// <summary>
    /// These selected icon sprites are shown on the chosen tab's icon.
    /// </summary>
    public Sprite accelerationSprite;//Icons sprites
    public Sprite topSpeedSprite;
    public Sprite handlingSprite;
    public Sprite nitroSprite;
    /// <summary>
    /// These unselected bar sprites are used for every tab not chosen.
    /// </summary>
    public Sprite accelerationBarWhite;
    public Sprite topSpeedBarWhite;
    public Sprite handlingBarWhite;
    public Sprite nitroBarWhite;
    public Image accelerationBarImage;//Bar Images
    public Image topSpeedBarImage;
    public Image handlingBarImage;
    public Image nitroBarImage;
    /// <summary>
    /// These selected bar sprites are used for the chosen tab's bar; handlingbarHighlighted serves
    /// the handling bar.
    /// </summary>
    public Sprite accelerationBarHighlighted;
    public Sprite topSpeedBarHighlighted;
    public Sprite handlingbarHighlighted;
    public Sprite nitroBarHighlighted;

    // Start is called before the first frame update
    void Start()
    {
        // Only the acceleration icon and bar are set here, so the other three keep the sprites
        // their Images have in the scene until a tab is clicked.
        AccelerationImage.sprite = accelerationSprite;
        accelerationBarImage.sprite = accelerationBarHighlighted;
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Each of the four handlers writes all eight Images, so adding a fifth stat means adding its
    /// resets to every handler.
    /// </summary>
    public void OnClickTopSpeed()
    {
        topSpeedImage.sprite = topSpeedSprite;
        AccelerationImage.sprite = accelerationOriginal;
        handlingImage.sprite = handlingOriginal;
        nitroImage.sprite = nitroOriginal;
        topSpeedBarImage.sprite = topSpeedBarHighlighted;
        accelerationBarImage.sprite = accelerationBarWhite;
        handlingBarImage.sprite = handlingBarWhite;
        nitroBarImage.sprite = nitroBarWhite;
    }
    public void OnClickAcceleration()
    {
        AccelerationImage.sprite = accelerationSprite;
        topSpeedImage.sprite = topSpeedOriginal;
        handlingImage.sprite = handlingOriginal;
        nitroImage.sprite = nitroOriginal;
        accelerationBarImage.sprite = accelerationBarHighlighted;
        topSpeedBarImage.sprite = topSpeedBarWhite;
        handlingBarImage.sprite = handlingBarWhite;
        nitroBarImage.sprite = nitroBarWhite;
    }
    public void OnClickHandling()
    {
        handlingImage.sprite = handlingSprite;
        AccelerationImage.sprite = accelerationOriginal;
        topSpeedImage.sprite = topSpeedOriginal;
        nitroImage.sprite = nitroOriginal;
        handlingBarImage.sprite = handlingbarHighlighted;
        accelerationBarImage.sprite = accelerationBarWhite;
        topSpeedBarImage.sprite = topSpeedBarWhite;
        nitroBarImage.sprite = nitroBarWhite;
    }
    public void OnClickNitro()
    {
        nitroImage.sprite = nitroSprite;
        AccelerationImage.sprite = accelerationOriginal;
        topSpeedImage.sprite = topSpeedOriginal;
        handlingImage.sprite = handlingOriginal;
        nitroBarImage.sprite = nitroBarHighlighted;
        accelerationBarImage.sprite = accelerationBarWhite;
        topSpeedBarImage.sprite = topSpeedBarWhite;
        handlingBarImage.sprite = handlingBarWhite;
    }
}
