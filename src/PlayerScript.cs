using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lion's four bars. Attacks lower health; at 0 or below the lion is dead and the animals stop
/// attacking.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public static PlayerScript instanceOfPlayerScript;

	public Slider healthSlider;
	public Slider energySlider;
	public Slider eatSlider;
	public Slider waterSlider;

	void Start ()
	{
		instanceOfPlayerScript = this;
	}

	public void HealthHandler(float damage)
	{
		healthSlider.value -= damage;
		if (healthSlider.value <= 0)
		{
			StaticVariables.isAlive = false;
		}
	}
}
