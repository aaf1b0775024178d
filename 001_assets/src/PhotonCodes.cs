// The operation codes the battle scene sends, by the PhotonService.ClientEventCode of the same operation.
public enum PhotonCodes : byte
{
	PlayerBattleSceneLoaded = PhotonService.ClientEventCode.PlayerBattleSceneLoaded,
	PlayerBattleSceneReady = PhotonService.ClientEventCode.PlayerBattleSceneReady,
	PlayerMissionLoaded = PhotonService.ClientEventCode.PlayerMissionLoaded,
	PlayerStatus = PhotonService.ClientEventCode.PlayerStatus,
	/// <summary>
	/// The member name drops the "Back" suffix, but it carries the PlayerDataStatusBack event code.
	/// </summary>
	PlayerDataStatus = PhotonService.ClientEventCode.PlayerDataStatusBack,
	PlayerFireGun = PhotonService.ClientEventCode.PlayerFireGun,
	SendPlayerCapturing = PhotonService.ClientEventCode.SendPlayerCapturing,
}
