/*
 * Reports sign-in results and submits leaderboard scores through a scene singleton set in Awake.
 * Sign-in is never attempted here: CanAuthenticate returns false and Authenticate goes straight to
 * HandleAuthenticateResult(false), which fires OnAuthenticate and raises a stored failure count.
 * Score submissions are queued and answered at once with success. ProcessNextSubmitScoreRequest
 * and HandleSubmitScoreResult call each other until the queue is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SocialManager : MonoBehaviour
{
	/// <summary>
	/// Set by Awake, so callers can't use it before this component has awoken, and a second
	/// instance replaces it.
	/// </summary>
	public static SocialManager Instance;

	public delegate void OnAuthenticateDelegate(bool success);
	public OnAuthenticateDelegate OnAuthenticate;

	/// <summary>
	/// Non-null only while a request's callback runs; SubmitScore uses it to tell whether draining
	/// is under way, so a callback that submits again is queued rather than started inside itself.
	/// </summary>
	SubmitScoreRequest m_activeSubmitScoreRequest;
	List<SubmitScoreRequest> m_queuedSubmitScoreRequests = new List<SubmitScoreRequest>();

	protected class SubmitScoreRequest
	{
		public string leaderboardId;
		public int score;
		public System.Action<bool> callback;
	}

	static string m_bestDistanceLeaderboardId = "best_distance";
	static string m_authenticateFailCountKey = "gc_auth_fail_count";

	public bool CanAuthenticate
	{
		get
		{
			return false;
		}
	}

	public void Authenticate(bool force)
	{
		HandleAuthenticateResult(false);
	}

	private void HandleAuthenticateResult(bool success)
	{
		if (OnAuthenticate != null)
		{
			OnAuthenticate(success);
		}

		if (success)
		{
			// Only the first successful name is kept in LastPlayerName, while social_user_name
			// below is refreshed on every success.
			if (string.IsNullOrEmpty(PlayerPrefs.GetString("LastPlayerName")))
			{
				PlayerPrefs.SetString("LastPlayerName", Social.localUser.userName);
			}

			GameState.SetString("social_user_name", Social.localUser.userName);

			// The first sign-in, with an empty stored id, only records the id; a later different
			// id also logs the old and new ids.
			string lastSharedUUID = GameState.PersistentProfile.SharedUUID;
			if (lastSharedUUID != Social.localUser.id)
			{
				// account changed
				if (!string.IsNullOrEmpty(lastSharedUUID))
				{
					// only tracking completed account changes
					Apsalar.ApsalarEventWithArg("gc_account_change",
					                            "from_id", lastSharedUUID,
					                            "to_id", Social.localUser.id,
					                            "to_name", Social.localUser.userName);
				}
				
				GameState.PersistentProfile.SharedUUID = Social.localUser.id;
				GameState.Save();
			}
			
			// clear any fail count on success
			PlayerPrefs.SetInt(m_authenticateFailCountKey, 0);
		}
		else
		{
			// track fails
			int failCount = PlayerPrefs.GetInt(m_authenticateFailCountKey) + 1;
			// The count persists across runs and grows by one per failure until a success resets
			// it to 0.
			PlayerPrefs.SetInt(m_authenticateFailCountKey, failCount);
		}
	}

	public void SubmitScore(string leaderboardId, int score, System.Action<bool> callback)
	{
		SubmitScoreRequest request = new SubmitScoreRequest();
		request.leaderboardId = leaderboardId;
		request.score = score;
		request.callback = callback;

		m_queuedSubmitScoreRequests.Add(request);
		if (null == m_activeSubmitScoreRequest)
		{
			ProcessNextSubmitScoreRequest();
		}
	}

	void ProcessNextSubmitScoreRequest()
	{
		if (m_queuedSubmitScoreRequests.Count > 0)
		{
			// Taking index 0 and removing it keeps first-in, first-out order.
			m_activeSubmitScoreRequest = m_queuedSubmitScoreRequests[0];
			m_queuedSubmitScoreRequests.RemoveAt(0);

			// Completes at once with success, so the callback recursion empties the whole queue
			// before SubmitScore returns.
			HandleSubmitScoreResult(true);
		}
	}

	void HandleSubmitScoreResult(bool success)
	{
		if (null != m_activeSubmitScoreRequest.callback)
		{
			m_activeSubmitScoreRequest.callback(success);
		}
		m_activeSubmitScoreRequest = null;

		ProcessNextSubmitScoreRequest();
	}

	public void SubmitDistance(int distance)
	{
		SubmitScore(m_bestDistanceLeaderboardId, distance, null);
	}

	void Awake()
	{
		Instance = this;
	}
}
