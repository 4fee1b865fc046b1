/*
 * Mirrors slider changes onto a UI label: Start subscribes to the static
 * SliderController.onSliderValueChange event and OnDestroy unsubscribes, so a destroyed object is
 * never called back.
 */
using UnityEngine;
using IMICustomeSlider;
using UnityEngine.UI;
public class DemoSlider : MonoBehaviour
{
    public Text sliderValueLabel;
    void Start()
    {
        SliderController.onSliderValueChange += sliderValueChange;
    }

    public void sliderValueChange(float value)
    {
        Debug.Log("DemoSlider onSliderValueChange " + value);
        sliderValueLabel.text = "" + value;
    }

    void OnDestroy()
    {
        SliderController.onSliderValueChange -= sliderValueChange;
    }
}
