using UnityEngine;

/// <summary>
/// Only one instance is kept; the most recently awakened one replaces any earlier one.
/// </summary>
public class AnalyticsManager : MonoBehaviour 
{
	public static AnalyticsManager instance { get; set; }

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SendAnalyticsHit(string hitData)
	{

	}
}
