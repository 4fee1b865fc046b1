// Stand-in for the custom slider package (outside code that can't be had): a change of its value
// raises the static change event.
using UnityEngine;

namespace IMICustomeSlider
{
	public class SliderController : MonoBehaviour
	{
		public static event System.Action<float> onSliderValueChange;

		float sliderValue;

		public float value
		{
			get { return sliderValue; }
			set
			{
				if (sliderValue == value)
				{
					return;
				}
				sliderValue = value;
				if (onSliderValueChange != null)
				{
					onSliderValueChange (value);
				}
			}
		}
	}
}
