/*
 * Keeps one process-wide GameStatus, restores its quiz results from a binary save file on first
 * use, and writes them back after a finished quiz or a reset. Public methods lower scene audio and
 * open a UIInterface panel. That panel's callback then stores results, saves, chains to stats or
 * restores the volume. Map position and portal hints are never saved, so they start from their
 * defaults on each launch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class Core {

	private static GameStatus gameStatus;

	private static bool isInitMessage;
	
	/// <summary>
	/// Runs once, on the first access to any Core member; the status must exist before loadData
	/// hands saved results to it.
	/// </summary>
	static Core() {
		
		gameStatus = new GameStatus();

		isInitMessage = false;

		Core.loadData();

	}

	private static void loadData() {

		if(File.Exists(Application.persistentDataPath + "/tridentum.dat")) {

			BinaryFormatter bf = new BinaryFormatter();

			// Every type named in the stream must pass SavedDataBinder; a rejection throws into
			// the catch below, leaving the defaults in place.
			bf.Binder = new SavedDataBinder();
			
			FileStream file = File.Open(Application.persistentDataPath + "/tridentum.dat", FileMode.Open);
			
			// A file that can't be read (corrupt, truncated or refused by the binder) is logged and
			// the defaults stay in place; the next save overwrites it.
			try {

				SavedData savedData = (SavedData) bf.Deserialize(file);

				gameStatus.setQuizStatus(savedData.quizStatus);

			} catch(Exception e) {

				Debug.Log("[Core --> loadData()]: error while reading the saved data: " + e.Message);

			} finally {

				file.Close();

			}

		}

	}

	private static void saveData() {

		BinaryFormatter bf = new BinaryFormatter();

		// File.Create truncates any earlier save, so the file holds only this snapshot.
		FileStream file = File.Create(Application.persistentDataPath + "/tridentum.dat");

		SavedData savedData = new SavedData();
		
		savedData.quizStatus = gameStatus.getQuizStatus();

		bf.Serialize(file, savedData);

		file.Close();

	}

	/// <summary>
	/// The stream records this type's name and assembly, so renaming or moving it makes older saves
	/// fail to bind and load as defaults.
	/// </summary>
	[Serializable]
	private class SavedData {

		public Dictionary<string, List<UIJobResultEnum>> quizStatus;

	}

	private sealed class SavedDataBinder : SerializationBinder {

		public override Type BindToType(string assemblyName, string typeName) {

			Type type = Type.GetType(typeName + ", " + assemblyName);

			if(type == null || !isAllowedType(type))
				throw new SerializationException("Unexpected type in saved data: " + typeName);

			return type;

		}

		/// <summary>
		/// Recursive: arrays are judged by element type and generic types by each argument.
		/// Dictionary&lt;string, List&lt;UIJobResultEnum&gt;&gt; passes because string does and
		/// List&lt;UIJobResultEnum&gt; passes on UIJobResultEnum; a non-generic type from that
		/// namespace has no arguments and passes.
		/// </summary>
		private static bool isAllowedType(Type type) {

			if(type.IsArray)
				return isAllowedType(type.GetElementType());

			if(type == typeof(SavedData) || type == typeof(UIJobResultEnum) || type == typeof(string) || type.IsPrimitive)
				return true;

			if(type.Namespace == "System.Collections.Generic" && type.Assembly == typeof(object).Assembly) {

				foreach(Type argument in type.GetGenericArguments()) {

					if(!isAllowedType(argument))
						return false;

				}

				return true;

			}

			return false;

		}

	}

	public static void setMapPlayerPositionRotation(Vector3 position, Vector3 rotation) {

		gameStatus.setMapPlayerPositionRotation(position, rotation);

	}

	public static Vector3[] getMapPlayerPositionRotation() {

		return gameStatus.getMapPlayerPositionRotation();

	}

	public static void addShowedPortalHint(string portalName) {

		gameStatus.addShowedPortalHint(portalName);

	}

	public static List<string> getShowedPortalHintList() {

		return gameStatus.getShowedPortalHintList();

	}

	/// <summary>
	/// Missing lookup entries leave text and quizInfo null; text then shows only the question
	/// suffix.
	/// </summary>
	public static void Quiz() {
		
		AudioManager.toneDownSceneAudioVolume();

		string text;
		
		Constants.DECODE_SCENE_NAME_QUIZ_DIALOG_TEXT.TryGetValue(SceneManager.GetActiveScene().name, out text);
		
		text += "\n\n\n\n" + "<i>Vuoi proseguire?</i>";

		List<QuizQuestion> quizQuestionList = QuizQuestionList.GetQuizQuestionListByDifficultyAndSceneName(1, SceneManager.GetActiveScene().name, Constants.QUIZ_QUESTIONS_NUMBER);

		string quizInfo;

		Constants.DECODE_SCENE_NAME_QUIZ_INFO_TEXT.TryGetValue(SceneManager.GetActiveScene().name, out quizInfo);

		UIInterface.Quiz(text, quizQuestionList, quizInfo, OnceQuizzed);

	}

	/// <summary>
	/// A Quiz result is stored under the active scene, saved, then shown in Stats, whose callback
	/// restores the volume; a Dialog result or a null result restores it here.
	/// </summary>
	private static void OnceQuizzed(UIInterfaceResult result) {

		if(result != null) {

			switch (result.getResultType()) {
			
				case UIInterfaceResultTypeEnum.Dialog:
					AudioManager.setDefaultSceneAudioVolume();
					break;
			
				case UIInterfaceResultTypeEnum.Quiz:
                    gameStatus.setSceneQuizStatus(SceneManager.GetActiveScene().name, result.getResultList());
					saveData();
					Core.Stats();
					break;
			
				default:
					break;

			}
			
		} else {

			AudioManager.setDefaultSceneAudioVolume();

		}

	}

	public static void Stats() {

		AudioManager.toneDownSceneAudioVolume();
		
		UIInterface.Stats(gameStatus.getQuizStatus(), DoNothing);

	}

	public static void MainMenu() {

		AudioManager.toneDownSceneAudioVolume();

		UIInterface.MainMenu(OnceMainMenu);

	}

	/// <summary>
	/// Only the first result entry is read; a reset saves at once, and the volume is restored after
	/// any choice.
	/// </summary>
	private static void OnceMainMenu(UIInterfaceResult result) {

		if(result != null) {

			switch(result.getResultList()[0]) {

				case UIJobResultEnum.MMContinue:
					break;
				
				case UIJobResultEnum.MMReset:
					gameStatus.resetGameStatus();
					saveData();
					break;

				case UIJobResultEnum.MMClose:
					Application.Quit();
					break;

				default:
					break;

			}

		}

		AudioManager.setDefaultSceneAudioVolume();

	}
	
	public static void Info(string str) {

		AudioManager.toneDownSceneAudioVolume();

		UIInterface.Info(str, DoNothing);

	}

	/// <summary>
	/// The flag is static and never cleared, so only the first call per run shows a message,
	/// whatever scene makes it.
	/// </summary>
	public static void InitMessage(string str) {

		if(!isInitMessage) {

			AudioManager.toneDownSceneAudioVolume();

			isInitMessage = true;

			UIInterface.Info(str, OnceInitMessage);

		}
		
	}

	private static void OnceInitMessage(UIInterfaceResult result) {

		AudioManager.setDefaultSceneAudioVolume();

	}

	private static void DoNothing(UIInterfaceResult result) {

		AudioManager.setDefaultSceneAudioVolume();

	}
	
}
