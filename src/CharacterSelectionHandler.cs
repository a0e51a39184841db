using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character selection scene, between level select and the game: play, the shop, or back to
/// level select. GlobalVariables.mMenuState decides which buttons may react.
/// </summary>
public class CharacterSelectionHandler : MonoBehaviour
{
	public static CharacterSelectionHandler Instance;
	public GameObject _ShopUI;
	public Text _coinsDisplay;

	#region Unity lifecycle
	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		GlobalVariables.mCurrentScene = e_SCENE_STATE.STATE_CHARACTER;
		GlobalVariables.mMenuState = e_MENU_STATE.MAIN;
		SoundManager.staticscript_soundMgr.BgSounds();
		UpdateCoinCount();
	}
	#endregion

	#region Coins
	public void UpdateCoinCount()
	{
		int currentCoin = PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);
		_coinsDisplay.text = string.Empty + currentCoin;
	}
	#endregion

	#region Buttons
	/// <summary>
	/// Used to perform button click event on send string token which is button Name
	/// </summary>
	/// <param name="_btnName"> Button Name</param>
	public void ButtonClick(string _btnName)
	{
		Debug.Log(_btnName + " ------------- " + GlobalVariables.mMenuState);
		bool _isBack = _btnName == "Back" || _btnName == GlobalVariables._backButtonString;
		switch (GlobalVariables.mMenuState)
		{
		case e_MENU_STATE.MAIN:
			if (_btnName == "Play")
			{
				GlobalVariables.mMenuState = e_MENU_STATE.NONE;
				OnPlayClick();
			}
			else if (_btnName == "Shop")
			{
				// Held until the shop's entry animation reports STORE, so repeated clicks are ignored.
				GlobalVariables.mMenuState = e_MENU_STATE.NONE;
				ShowShopPage();
			}
			else if (_isBack)
			{
				GlobalVariables.mMenuState = e_MENU_STATE.NONE;
				OnBackClick();
			}
			break;
		case e_MENU_STATE.STORE:
			if (_isBack)
			{
				CloseShopPage();
				// Back to the main buttons once the shop's exit animation is over.
				Invoke("BackToMain", 1f);
			}
			break;
		}
	}

	void ShowShopPage()
	{
		_ShopUI.SetActive(true);
		StartCoroutine(_ShopUI.GetComponent<ShopPage>().OnEntryAnimation());
	}

	void CloseShopPage()
	{
		StartCoroutine(_ShopUI.GetComponent<ShopPage>().OnExitAnimation());
	}

	void BackToMain()
	{
		GlobalVariables.mMenuState = e_MENU_STATE.MAIN;
	}

	void OnPlayClick()
	{
		GlobalVariables._SceneToLoad = "GamePlay";
		Application.LoadLevel("LoadingScene");
	}

	void OnBackClick()
	{
		GlobalVariables._SceneToLoad = "LevelSelectScene";
		Application.LoadLevel("LoadingScene");
	}
	#endregion
}
