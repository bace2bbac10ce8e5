/*
 * Displays a gift's coin amount in a panel, then reveals the close button after half a second and
 * the accept button after one second.
 */
using UnityEngine;
using ClickerCore;

public class GiftPanelView : MonoBehaviour
{
    public UnityEngine.UI.Text valueText;
	public UnityEngine.UI.Button acceptButton;
    public UnityEngine.UI.Button closeButton;  

    public GiftPanelView()
    {

    }   

    public void ShowGiftMessage(long gold)
    {
        valueText.text = gold.ToShortString() + " COINS";

        // Invoke calls methods by their string name, so renaming ShowDealButton or ShowCloseButton
        // breaks these delayed reveals without a compile error.
        Invoke("ShowDealButton",1.0f);
        acceptButton.gameObject.SetActive(false);
				
				Invoke("ShowCloseButton",0.5f);
        closeButton.gameObject.SetActive(false);
				
        gameObject.SetActive(true);
    }

    public void HidePanel()
    {
        gameObject.SetActive(false);
    }

    void ShowDealButton()
    {
        acceptButton.gameObject.SetActive(true);  
    }

    void ShowCloseButton()
    {
        closeButton.gameObject.SetActive(true);
    }
}
