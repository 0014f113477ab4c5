/*
 * Shows a daily prize screen that switches between a loading state, a prize display and an error
 * state. Awake starts the first request. RefreshPrize hides the prize and error widgets, shows the
 * loading images and calls GetDailyPrize. PrizeCallback later switches the widgets to either the
 * prize or the error text. The refresh button is hidden while a request is pending and shown again
 * on either outcome.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyPrize : MonoBehaviour 
{
	public ParseDBController dbController;
	public Image loadingImage;
	public Image loadingText;
	public Image loadingInfoText;

	public Image prizeImage;
	public Text prizeText;
	public Text prizeInfoText;

	public Text infoErrorText;

	public Button refreshButton;

	private void Awake()
	{
		RefreshPrize();
	}

	private void Update () {
	 
	}

	/// <summary>
	/// Puts the screen into its loading state: prize, error text and refresh button hidden, loading
	/// images shown; then asks dbController for the prize, which answers through PrizeCallback.
	/// </summary>
	public void RefreshPrize()
	{

		refreshButton.gameObject.SetActive(false);
		infoErrorText.gameObject.SetActive(false);

		loadingImage.gameObject.SetActive(true);
		loadingText.gameObject.SetActive(true);
		loadingInfoText.gameObject.SetActive(true);

		prizeInfoText.gameObject.SetActive(false);
		prizeImage.gameObject.SetActive(false);
		prizeText.gameObject.SetActive(false);

		dbController.GetDailyPrize<PrizeObject>(PrizeCallback);
	}

	private void PrizeCallback(bool succes, PrizeObject prize)
	{
		if (succes) 
		{
			refreshButton.gameObject.SetActive(true);

			loadingImage.gameObject.SetActive(false);
			loadingText.gameObject.SetActive(false);
			loadingInfoText.gameObject.SetActive(false);
			
			prizeInfoText.gameObject.SetActive(true);
			prizeImage.gameObject.SetActive(true);
			prizeText.gameObject.SetActive(true);

			// The sprite covers the whole texture, from (0,0) to its width and height, with its
			// pivot at the bottom-left corner (Vector2.zero).
			prizeImage.sprite = Sprite.Create(prize.Image, new Rect(0.0f,0.0f,prize.Image.width,prize.Image.height), Vector2.zero);
			prizeInfoText.text = prize.InfoText;
			prizeText.text = prize.Name;


		}
		
		else
		{

			// On failure the prize widgets stay hidden as RefreshPrize left them, and only the
			// error text and the refresh button appear.
			loadingImage.gameObject.SetActive(false);
			loadingText.gameObject.SetActive(false);
			loadingInfoText.gameObject.SetActive(false);

			refreshButton.gameObject.SetActive(true);
			infoErrorText.gameObject.SetActive(true);
		}
	}
}
