/*
 * The listener interfaces the scripts implement and call.
 */
public interface GameHandlerListnerInterface
{
	void GameStateChanged(eGameState pState);
}

public interface PlayerControlInterface
{
	void OnControlReceived(ePlayerInputType pInputType);
}

public interface WaitForBonusInterface
{
	void WaitComplete();
	void TimerUpdate(int seconds);
}

/// <summary>
/// An implementer must define all four members, since none has a body here.
/// </summary>
public interface GamePlayStatsUpdateInterface
{
	void SetPowerUpActive(ePowerUpType pPowerUpType, bool pState);
	void SetPowerUpCompletion(float pPercentage);
	void AddScore(int pScore);
	void AddCoin(int pCoins);
}

namespace TorlaDex
{
/// <summary>
/// Unlike the interfaces above, this one sits in the TorlaDex namespace, so code outside it must
/// name or import that namespace to implement it.
/// </summary>
public interface CRegisterObserverInterface
{
	void ObjectDidRegister(string pKeyString, object pValueObject);
}
}
