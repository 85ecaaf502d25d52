/*
 * Declares delegate signatures, enums and interfaces across several GooglePlayGames namespaces:
 * progress reporting, invitations, turn-based matches, saved-game conflict handling and an
 * app-state client. None of it holds logic; implementers supply the behaviour and invoke the
 * callbacks.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Passes both conflicting versions, each as metadata plus raw bytes, to the handler, which can
	/// settle the conflict by passing one metadata to the resolver's ChooseMetadata.
	/// </summary>
	public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

	public enum ConflictResolutionStrategy
	{
		/// <summary>
		/// Values are explicit, so code that stores or compares them as integers keeps working if
		/// members are reordered.
		/// </summary>
		UseLongestPlaytime = 0,
		UseOriginal = 1,
		UseUnmerged = 2
	}

	public enum DataSource
	{
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1
	}

	public interface IConflictResolver
	{
		void ChooseMetadata(ISavedGameMetadata chosenMetadata);
	}

	public interface ISavedGameMetadata
	{
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		string CoverImageURL { get; }
		TimeSpan TotalTimePlayed { get; }
		DateTime LastModifiedTimestamp { get; }
	}

	public enum SavedGameRequestStatus
	{
		/// <summary>
		/// Success is the only positive value and every failure is negative, so a sign check
		/// separates success from error.
		/// </summary>
		Success = 1,
		TimeoutError = -1,
		InternalError = -2,
		AuthenticationError = -3,
		BadInputError = -4
	}

	public enum SelectUIStatus
	{
		/// <summary>
		/// Both non-error outcomes are positive, including the user closing the UI; every failure
		/// is negative.
		/// </summary>
		SavedGameSelected = 1,
		UserClosedUI = 2,
		InternalError = -1,
		TimeoutError = -2,
		AuthenticationError = -3,
		BadInputError = -4
	}
}

namespace GooglePlayGames.Native
{
	internal interface AppStateClient
	{
		void LoadState(int slot, GooglePlayGames.BasicApi.OnStateLoadedListener listener);
		void UpdateState(int slot, byte[] data, GooglePlayGames.BasicApi.OnStateLoadedListener listener);
	}
}
