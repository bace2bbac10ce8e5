/*
 * Shows a rating panel unless SoomlaStart.Rated() is true, revealing its buttons a second later;
 * Rate records the flag before opening the store page and hiding the panel.
 */
#pragma warning disable 0168
#pragma warning disable 0219
using UnityEngine;
using UnityEngine.UI;


public class RateUsView : MonoBehaviour {


	
	public	Button laterButton;
	public Button rateButton;
	private string appstoreLink = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";

	
	public void Show()
	{
		if(!SoomlaStart.Rated())
		{
			HideButtons();
			// Invoke finds ShowButtons by name, so renaming that method silently stops the delayed
			// reveal.
			Invoke ("ShowButtons", 1);
		
			gameObject.SetActive(true);

		}
	}

	public void Rate()
	{

		SoomlaStart.SetRatedTrue ();

		Application.OpenURL (appstoreLink);
		gameObject.SetActive(false);


	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}

	void HideButtons() {
		laterButton.gameObject.SetActive(false);
		rateButton.gameObject.SetActive(false);	
		
	}
	
	void ShowButtons() {
		laterButton.gameObject.SetActive(true);
		rateButton.gameObject.SetActive(true);
	}
}
