/// <summary>
/// EventManager class: keeps the freeze state and tells the registered handlers when it changes.
/// </summary>
public class EventManager
{
	/// <summary>
	/// The freeze handler; freezed is true while time is frozen.
	/// </summary>
	public delegate void FreezeHandler(bool freezed);

	private static EventManager instance;
	private FreezeHandler onFreeze;
	private bool freezed = false;

	private EventManager()
	{
		GameController.OnRefresh += HandleOnRefresh;
	}

	/// <summary>
	/// Gets the one instance.
	/// </summary>
	public static EventManager getInstance()
	{
		if (instance == null)
		{
			instance = new EventManager();
		}
		return instance;
	}

	public void FreezeRegister(FreezeHandler handler)
	{
		onFreeze += handler;
	}

	public void FreezeUnRegister(FreezeHandler handler)
	{
		onFreeze -= handler;
	}

	/// <summary>
	/// Flips the freeze state and calls every handler with the new one.
	/// </summary>
	public void FreezeEvent()
	{
		freezed = !freezed;
		if (onFreeze != null)
		{
			onFreeze(freezed);
		}
	}

	private void HandleOnRefresh()
	{
		freezed = false;
	}
}
