namespace UnityEngine.SocialPlatforms {
	/// <summary>
	/// Values are set explicitly, so reordering members leaves each number unchanged.
	/// </summary>
	internal enum GPGACState : int {
		State_Unlocked = 0,
		State_Revealed = 1,
		State_Hidden = 2,
	}
	internal enum GPGACType : int {
		Type_Standard = 0,
		Type_Incremental = 1,
	}
}
