/*
 * Shows the quit or rating popup by activating its object; neither method hides them again.
 */
using UnityEngine;

public class PopUpManager : MonoBehaviour
{
	[SerializeField]
	private GameObject QuitPopup;
	[SerializeField]
	private GameObject RatingPopup;

	public void displayApplicationQuitPopup ()
	{
		QuitPopup.SetActive (true);
	}

	public void showRatingPopup ()
	{
		RatingPopup.SetActive (true);
	}
}
