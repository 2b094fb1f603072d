using System;
using UnityEngine;

public class Player_RageManager : MonoBehaviour
{
	public static Player_RageManager instance;
	public GameObject[] armorMaterial;
	public GameObject[] hairMaterial;
	[NonSerialized]
	public bool tutorial;

	void Awake()
	{
		instance = this;
	}

	// In the tutorial the first full rage meter stops time and shows the rage tip until
	// Button_RageTutorial is pressed.
	void Update()
	{
		if (tutorial && GameManager.instance.tutorial && RageManager.instance.rageSlider.sliderValue >= 1f)
		{
			UIManager.instance.tutorialObjects[4].SetActive(true);
			Time.timeScale = 0.0001f;
			tutorial = false;
		}
	}
}
