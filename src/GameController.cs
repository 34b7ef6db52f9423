using UnityEngine;

/// <summary>
/// The start: the engine's Start, Update and OnDestroy run the game's Init, Process and Release.
/// </summary>
public class GameController : BaseController {

	void Start() {
		Init();
	}

	void Update() {
		Process();
	}

	void OnDestroy() {
		Release();
	}

	public override void Init() {
		AudioController.Init();
		InputManager.Instance.Init();
		FieldAssistant.main.CreateField();
	}

	public override void Process() {
		InputManager.Instance.Process();
	}

	public override void Release() {
		InputManager.Instance.Release();
		AudioController.Release();
	}

}
