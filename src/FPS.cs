/*
 * Samples the frame rate from a single frame's delta time at a fixed interval and keeps a running
 * minimum and maximum. It writes these values into child UI Text elements, choosing each one by
 * its GameObject name. Optional object counts by type come from Resources.FindObjectsOfTypeAll.
 * Start must run first, because it gathers the child Text, Slider and Image components once and
 * launches the coroutine that does every later update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class FPS : MonoBehaviour {

	float fpsec;              	// Val
	Text[] text;
	
	Slider fpsSlider;  			// Slider for frame-rate
	Image[] img;     			// Images for frame-rate
	Color fpsColor;         		// Color for FPS
	
    public bool showResources = true;
	
	// The color coding scheme is:
	// 30 FPS		Green
	// 10 FPS		Red
	// < 10 FPS		Yellow
	
	[Range(1f, 10f)]
	public float updateRate = 3f;
	
	/// <summary>
	/// Zero means not yet set; the first sample fills both.
	/// </summary>
	float min = 0f, max = 0f;  // Min and Max

	private Text AllResources;			// All Resources counter
	private Text Textures;				// Textures counter
	private Text AudioClips;			// AudioClips counter
	private Text Meshes;				// Meshes counter
	private Text Materials;				// Materials counter
	private Text Gameobjects;			// GameObjects counter
	private Text Components;			// Components counter

	private static Dictionary<System.String,System.Int32> acr;

	void Start() {
		// Set a fast Target Frame Rate in order to get a high FPS
		Application.targetFrameRate = 1000;
		// Components are collected only here, so children added later are not updated.
		text = GetComponentsInChildren<Text>();
		fpsSlider = GetComponentInChildren<Slider>();
		img = GetComponentsInChildren<Image>();
		StartCoroutine(CalculateFPS());
	}

	IEnumerator CalculateFPS()
	{
		while(true)
		{
			// Uses only the current frame's delta time, so a frame of 0.02 seconds gives 50.
			fpsec = Mathf.Round(1 / Time.deltaTime);
			
			if(min == 0f) {
				min = fpsec;
			}
			if(max == 0f){
				max = fpsec;
			}
			
			if(fpsec < min) {
				min = fpsec;
			}
			
			if(fpsec > max) {
				max = fpsec;
			}
			
			// Set Color based on Value
			if(fpsec >= 30) {
				fpsColor = Color.green;
			} else if(fpsec > 10){
				fpsColor = Color.red;
			} else {
				fpsColor = Color.yellow;
			}
			
			for(int i = 0;i < text.Length;i++)
			{
				// Each child Text is identified by its GameObject name. Unmatched names show N/A,
				// and resource labels keep their last text while showResources is false.
				switch(text[i].gameObject.name)
				{
					case "FPSVal":
						text[i].text = "FPS: " + fpsec.ToString();
						text[i].color = fpsColor;
						break;
					case "Min":
						text[i].text = "Min: " + min.ToString();
						break;
					case "Max":
						text[i].text = "Max: " + max.ToString();
						break;
					case "All":
						if(showResources)
							text[i].text = "All: " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length;
						break;
					case "Textures":
						if(showResources)
							text[i].text = "Textures: " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length;
						break;
					case "AudioClips":
						if(showResources)
							text[i].text = "AudioClips: " + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length;
		                break;
					case "Meshes":
						if(showResources)
							text[i].text = "Meshes: " + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length;
		                break;
					case "Materials":
						if(showResources)
							text[i].text = "Materials: " + Resources.FindObjectsOfTypeAll(typeof(Material)).Length;
		                break;
					case "Gameobjects":
						if(showResources)
							text[i].text = "Gameobjects: " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;
		                break;
					case "Components":
						if(showResources)
							text[i].text = "Components: " + Resources.FindObjectsOfTypeAll(typeof(Component)).Length;
		                break;
					default:
						text[i].text = "N/A";
	                	break;
				}
			}
	        
			// Capped only after the labels are written, so a label can show 250 while the slider
			// and image tint use 100.
			if (fpsec > 100) {
				fpsec = 100;
			}
			
			fpsSlider.value = fpsec;
			
			for (int i = 0; i < img.Length; i++) {
	            if (img[i].gameObject.name != "Resources")
	            {
	                // Tint moves from red at 0 to green at 100, so 50 FPS gives the midpoint
	                // colour.
	                img[i].color = Color.Lerp(Color.red, Color.green, fpsec / 100f);
	            }
				// Hide the Resources images if the boolean is set to false
				else if (!showResources)
	            {
	                img[i].gameObject.SetActive(false);
	            }
	            
			}

			// Sets how often values refresh; the default rate of 3 waits about 0.33 seconds
			// between passes.
			yield return new WaitForSeconds(1f / updateRate);
		}
	}
}
