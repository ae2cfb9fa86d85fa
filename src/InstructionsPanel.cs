/*
 * Shows one instruction page at a time. Every page is hidden, pageIndex moves, and then only the
 * page at pageIndex is shown, with Previous disabled on the first page and Next disabled on the
 * last.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsPanel : MonoBehaviour
{
	// VARIABLES
	[SerializeField]
	private Button nextButton;

	[SerializeField]
	private Button previousButton;

	[SerializeField]
	private GameObject[] pages;

  	/// <summary>
  	/// Only the buttons' interactable state keeps this within the bounds of pages.
  	/// </summary>
  	private int pageIndex;

	// UNITY METHODS
	private void Start()
	{
		ResetPages();
		UpdateButtons();
	}

	public void ResetPages()
	{
		foreach (GameObject page in pages)
			page.SetActive(false);
	}

	public void NextPage()
	{
		ResetPages();
			
		pageIndex++;
		UpdateButtons();
	}

	public void PrevoiusPage()
	{
		ResetPages();
			
		pageIndex--;
		UpdateButtons();
	}

	// HELPER METHODS
	private void UpdateButtons()
	{
		previousButton.interactable = (pageIndex > 0);
		nextButton.interactable = (pageIndex < (pages.Length - 1));
	
		pages[pageIndex].SetActive(true);
	}

}
