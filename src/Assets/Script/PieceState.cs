/*
 * Records collected map pieces for a stage through Data and, once the stage's count reaches
 * StageParameter.pieceCount, marks it complete and unlocked, shows a new-stage message, reports it
 * and preloads the next stage's piece texture.
 */
using UnityEngine;

public static class PieceState
{
	public static int CurrentStage
	{
		get
		{
			return Data.GetLatestUnlockStageNum();
		}
	}

	public static void AddPiece(int stage, int num)
	{
		// Pieces for a stage that is already unlocked are ignored.
		if (Data.GetStageUnlock(stage))
		{
			return;
		}
		Data.SetStagePiecePossession(stage, num, 1);
		if (GetPieceCount(stage) >= StageParameter.pieceCount)
		{
			GUIManager.SetMessage(MESSAGETYPE.NEW_STAGE);
			Data.SetStagePieceComplete(stage, 1);
			Data.SetStageUnlock(stage, 1);
			Data.SetNewStageNum(stage, 1);
			Native.TrackStageNum(stage);
			int nextStage = stage + 1;
			// Only next stages below 5 get a texture load; for example, finishing stage 3 loads
			// stage 4, while finishing stage 4 loads nothing.
			if (nextStage < 5)
			{
				StageManager.Instance.LoadMappieceTexture(nextStage);
			}
			if (!Property.release)
			{
				Debug.Log("Unlock Next Map !");
			}
		}
	}

	public static int GetPieceCount(int stage)
	{
		return Data.GetStagePiecePosCount(stage);
	}
}
