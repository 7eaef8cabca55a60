using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// What the tests do as a player, on top of the example's hand.
/// </summary>
public static class Player {
	/// <summary>A fresh start played through to the end of the tutorial.</summary>
	public static void Play(string save) {
		Example.Start(save);
		FinishTutorial();
	}

	public static void FinishTutorial() {
		Assert.True(Example.RunUntil(() => !Example.tutorial.IsActive));
	}

	public static bool Playing(ESound sound) {
		return SoundPlayer.Instance.GetComponentsInChildren<AudioSource>().Any(s => s.clip.name == sound.ToString() && s.isPlaying);
	}

	/// <summary>A tap on the target, then frames until the camera is there and the UI has settled.</summary>
	public static void Enter(GameObject target) {
		Example.Tap(target);
		Assert.True(Example.RunUntil(() => CamControl.IsAtTarget() && !UISystem.IsTransitionActive() && UISystem.currentState.id != UIStateID.camStartToBox));
	}

	/// <summary>Drags the slot's item onto the world point, as the slot's event triggers do.</summary>
	public static void Drop(int slot, Vector3 worldPos) {
		PointerEventData data = new PointerEventData() { position = Example.ScreenPoint(worldPos) };
		Example.inventory.OnItemDragBegin(slot);
		Example.inventory.OnItemDrag(data);
		Example.inventory.OnItemDragEnd(data);
	}
}
