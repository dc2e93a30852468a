/*
 * Holds the session's mutable state: quiz results keyed by scene name, the player's map position
 * and rotation, and the names of portals whose hint was shown. Getters hand out new containers, so
 * callers can't add or remove entries in the originals.
 */
using System.Collections.Generic;

using UnityEngine;

public class GameStatus {

	private Dictionary<string, List<UIJobResultEnum>> quizStatus;

	/// <summary>
	/// Element 0 holds the position and element 1 the rotation; setters and getters rely on exactly
	/// two elements.
	/// </summary>
	private Vector3[] mapPlayerPositionRotation;
	
	private List<string> showedPortalHintList;

	/// <summary>
	/// The six keys must equal the scene names exactly; null marks a quiz not yet taken.
	/// </summary>
	public GameStatus() {

		quizStatus = new Dictionary<string, List<UIJobResultEnum>>();
		quizStatus.Add("Castello Buonconsiglio", null);
		quizStatus.Add("Cattedrale San Vigilio", null);
		quizStatus.Add("Chiesa San Pietro e Paolo", null);
		quizStatus.Add("Palazzo Pretorio", null);
		quizStatus.Add("Palazzo Vescovo", null);
		quizStatus.Add("Palazzo Thun", null);
		
		mapPlayerPositionRotation = new Vector3[] { new Vector3(-7.6f, 36.7f, 0f), new Vector3(0f, 0f, 180f) };

		showedPortalHintList = new List<string>();

	}
	
	/// <summary>
	/// Remove then Add works whether or not the key exists; the list is kept as passed, not copied,
	/// so later changes by the caller show here.
	/// </summary>
	public void setSceneQuizStatus(string sceneName, List<UIJobResultEnum> resultList) {

		quizStatus.Remove(sceneName);
		quizStatus.Add(sceneName, resultList);

	}
	
	/// <summary>
	/// Returns null both for an unknown scene and for one whose quiz is not yet taken; otherwise a
	/// new list with the stored results.
	/// </summary>
	public List<UIJobResultEnum> getSceneQuizStatus(string sceneName) {
		
		if(!quizStatus.ContainsKey(sceneName))
			return null;
		
		List<UIJobResultEnum> resultList;
		
		quizStatus.TryGetValue(sceneName, out resultList);

		if(resultList == null)
			return null;
		
		return new List<UIJobResultEnum>(resultList);
		
	}
	
	public void setQuizStatus(Dictionary<string, List<UIJobResultEnum>> newQuizStatus) {

		quizStatus = newQuizStatus;

	}
	
	/// <summary>
	/// A shallow copy: the dictionary is new but its result lists are the stored ones.
	/// </summary>
	public Dictionary<string, List<UIJobResultEnum>> getQuizStatus() {
		
		return new Dictionary<string, List<UIJobResultEnum>>(quizStatus);
		
	}

	public void setMapPlayerPositionRotation(Vector3 position, Vector3 rotation) {

		mapPlayerPositionRotation[0] = position;
		mapPlayerPositionRotation[1] = rotation;

	}

	public Vector3[] getMapPlayerPositionRotation() {

		Vector3[] tmpArray = new Vector3[2];
		tmpArray[0] = new Vector3(mapPlayerPositionRotation[0].x, mapPlayerPositionRotation[0].y, mapPlayerPositionRotation[0].z);
		tmpArray[1] = new Vector3(mapPlayerPositionRotation[1].x, mapPlayerPositionRotation[1].y, mapPlayerPositionRotation[1].z);

		return tmpArray;

	}

	public void addShowedPortalHint(string portalName) {

		showedPortalHintList.Add(portalName);

	}

	public List<string> getShowedPortalHintList() {

		return new List<string>(showedPortalHintList);

	}

	/// <summary>
	/// Only quiz results are reset; map position and portal hints stay as they were.
	/// </summary>
	public void resetGameStatus() {

		this.quizStatus = new Dictionary<string, List<UIJobResultEnum>>();
		quizStatus.Add("Castello Buonconsiglio", null);
		quizStatus.Add("Cattedrale San Vigilio", null);
		quizStatus.Add("Chiesa San Pietro e Paolo", null);
		quizStatus.Add("Palazzo Pretorio", null);
		quizStatus.Add("Palazzo Vescovo", null);
		quizStatus.Add("Palazzo Thun", null);

	}

}
