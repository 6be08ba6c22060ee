/*
 * Runs the free-spin screen, keeping a spin count in PlayerPrefs under "NumberOfSpins". Awake
 * registers FreeSpinReceived with the BonusTimer. Each time that timer runs out, one spin is
 * added, saved and the timer restarted. Spending a spin starts the UVSpin wheel, and its
 * completion callback turns the chosen slot index into coins, a head start or a wing, written
 * straight to PlayerPrefs. Every count change is followed by SetNumberOfSpins and
 * EnableSpinButton, which keeps the stored value, the label and the Spin Now button in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSpinUIItemManager : ItemsManager
{
	public PanelScrolling10 _PanelScrolling10;

	public Text _NumberOfSpinsLeft;

	public Text _CoinText;

	public Button _SpinNowBtn;

	public UVSpin _SpinBonus;

	public BonusTimer _BonusTimer;

	/// <summary>
	/// In-memory copy of the stored spin count; it is only meaningful after GetNumberOfSpins has
	/// run.
	/// </summary>
	private int miNumberofSpinsLeft;

	/// <summary>
	/// The callback is registered in Awake so it exists before the timer's first completion.
	/// </summary>
	private void Awake()
	{
		Debug.Log("Free spin awake");
		_BonusTimer.InitializeWithCallBack(FreeSpinReceived);
	}

	public override void OnEnable()
	{
		Debug.Log("Free spin enable");
		base.OnEnable();
		SetCoinText();
		GetNumberOfSpins();
		EnableSpinButton();
	}

	/// <summary>
	/// Reloads the count from PlayerPrefs before incrementing, so the stored value is the base even
	/// if memory is stale.
	/// </summary>
	private void FreeSpinReceived()
	{
		GetNumberOfSpins();
		EarnSpin();
		SetNumberOfSpins();
		EnableSpinButton();
		_BonusTimer.BonusReceived();
	}

	public override void Close()
	{
		base.Close();
	}

	public override void OnDisable()
	{
		base.OnDisable();
	}

	public override void EnableUIInteractions()
	{
		base.EnableUIInteractions();
	}

	public override void DisableUIInteractions()
	{
		base.DisableUIInteractions();
	}

	public override void OnBackButtonPressed()
	{
		base.OnBackButtonPressed();
		_ScreenManager.LoadScreen("MainMenuUIItemsManager");
	}

	/// <summary>
	/// Clicks are ignored until the screen state is Settled.
	/// </summary>
	public override void OnSelectedEvent(GameObject pObject)
	{
		if(State == eUI_ITEMS_MANAGER_STATE.Settled)
		{
			base.OnSelectedEvent(pObject);

			switch(pObject.name)
			{
				case "BackBtn":
					_ScreenManager.LoadScreen("MainMenuUIItemsManager");
					break;
				case "CoinBtn":
					break;
				case "EarnSpinBtn":
					EarnSpin();
					SetNumberOfSpins();
					EnableSpinButton();
					break;
				case "SpinNowBtn":
					// CheckForSpin only decrements when at least one spin remains; the button is
					// kept non-interactable at zero.
					CheckForSpin();
					SetNumberOfSpins();
					EnableSpinButton();
					_SpinBonus.BeginSpinWithCallBack(SpinComplete);
					break;
			}//switch

		}//if	
	}

	private void SpinComplete()
	{
		int liItemNumber = _SpinBonus.GetSelectedItem();
		Debug.Log("Item selected "+ liItemNumber);
		RecieveBonus(liItemNumber);
	}

	/// <summary>
	/// Slot mapping: 0, 1 and 2 give 100, 200 and 500 coins; 3 gives one head start; 4 gives one
	/// wing. Any other index grants nothing.
	/// </summary>
	private void RecieveBonus(int pItemNumber)
	{
		switch(pItemNumber)
		{
			case 0:
				Addcoins(100);
				break;
			case 1:
				Addcoins(200);
				break;
			case 2:
				Addcoins(500);
				break;
			case 3:
				AddHeadStarts(1);
				break;
			case 4:
				AddWingsCount(1);
				break;
		}
	}

	private void UpdateTheSpinsText()
	{
		_NumberOfSpinsLeft.text = "REMAINING SPINS : "+ miNumberofSpinsLeft;
	}

	private void EarnSpin()
	{
		miNumberofSpinsLeft++;
		UpdateTheSpinsText();
	}

	private void CheckForSpin()
	{
		
		if(miNumberofSpinsLeft > 0)
		{
			miNumberofSpinsLeft--;
			_PanelScrolling10.CanScroll(true);
			UpdateTheSpinsText();
		}
	}

	private void EnableSpinButton()
	{
		if(miNumberofSpinsLeft <= 0)
		{
			_SpinNowBtn.interactable = false;
		}
		else
		{
			_SpinNowBtn.interactable = true;
		}
		UpdateTheSpinsText();
	}

	private void SetNumberOfSpins()
	{
		PlayerPrefs.SetInt("NumberOfSpins",miNumberofSpinsLeft);
	}

	/// <summary>
	/// On first run the count starts at 1 and is saved immediately.
	/// </summary>
	private void GetNumberOfSpins()
	{
		if(!PlayerPrefs.HasKey("NumberOfSpins"))
		{
			miNumberofSpinsLeft = 1;
			PlayerPrefs.SetInt("NumberOfSpins",miNumberofSpinsLeft);
		}
		else
		{
			miNumberofSpinsLeft = PlayerPrefs.GetInt("NumberOfSpins");
		}
	}

	private void SetCoinText()
	{
		int lCoins = 100;
		if(PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
			_CoinText.text = ""+lCoins;
		}
		else
		{
			PlayerPrefs.SetInt(CommonData._TotalCoins,lCoins);
			_CoinText.text = ""+lCoins;
		}
	}

	/// <summary>
	/// With no stored total the base is 100, so adding 200 stores and shows 300.
	/// </summary>
	private void Addcoins(int pCoins)
	{
		int lCoins = 100;
		if(PlayerPrefs.HasKey(CommonData._TotalCoins))
		{
			lCoins = PlayerPrefs.GetInt(CommonData._TotalCoins);
			PlayerPrefs.SetInt(CommonData._TotalCoins,lCoins+pCoins);
			_CoinText.text = ""+(lCoins+pCoins);
		}
		else
		{
			PlayerPrefs.SetInt(CommonData._TotalCoins,lCoins+pCoins);
			_CoinText.text = ""+(lCoins+pCoins);
		}
	}

	private void AddHeadStarts(int pNumberOfHeadSarts)
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first head start stores 1.
		int liHeadStarts = PlayerPrefs.GetInt(CommonData._HeadStartCount);
		liHeadStarts += pNumberOfHeadSarts;
		PlayerPrefs.SetInt(CommonData._HeadStartCount,liHeadStarts);
	}

	private void AddWingsCount(int pNumberOfWings)
	{
		// With no stored wings the base is 10, so one wing stores 11.
		if(PlayerPrefs.HasKey(CommonData._WingsCount))
		{
			int liWings = PlayerPrefs.GetInt(CommonData._WingsCount);
			liWings += pNumberOfWings;
			PlayerPrefs.SetInt(CommonData._WingsCount,liWings);
		}
		else
		{
			PlayerPrefs.SetInt(CommonData._WingsCount,10+pNumberOfWings);
		}
	}

	public override void OnEntryAnimationCompleted()
	{
		base.OnEntryAnimationCompleted();
	}

	public override void OnExitAnimationCompleted()
	{
		base.OnExitAnimationCompleted();
	}
}
