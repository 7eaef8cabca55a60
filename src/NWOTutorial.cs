using System;
using UnityEngine;

/// <summary>
/// Runs the tutorial quests in order, keeps the quest and step in SaveData and answers what the
/// current step allows. With no quest running everything is allowed.
/// </summary>
public class NWOTutorial : MonoBehaviour {
	/// <summary>
	/// The quests in order; each one's direct children are its steps.
	/// </summary>
	public SequencerWithStartIndex[] quests;

	public int questIDBoxEnabled;
	public int questIdClickEnabled;
	public int questIdProfEnabled;

	private int m_Quest = -1;
	private bool m_CanDropOnShelf;

	public bool IsActive { get; private set; }

	public bool CanDropOnShelf {
		get { return !IsActive || m_CanDropOnShelf; }
		set { m_CanDropOnShelf = value; }
	}

	public bool IsEndDayEnabled {
		get {
			TutorialSequenceTask step = GetCurrentStep();
			return step == null || step.endDayEnabled;
		}
	}

	public string BuyableDecoID {
		get {
			TutorialSequenceTask step = GetCurrentStep();
			return step == null ? string.Empty : step.buyableDecoID;
		}
	}

	void Update() {
		if(!IsActive) {
			return;
		}
		TaskResult result = quests[m_Quest].UpdateState();

		TutorialSequenceTask step = GetCurrentStep();
		if(step != null) {
			SaveData.currentData.tutorialQuestStep = step.id;
		}

		if(result == TaskResult.Success) {
			SetQuestActive(m_Quest + 1, 0);
			if(!IsActive) {
				Game.OnTutorialEnd();
			}
		}
	}

	/// <summary>
	/// Stops the running quest and starts _quest at the step with id _step. A quest past the last
	/// one means the tutorial is done.
	/// </summary>
	public void SetQuestActive(int _quest, int _step) {
		if(IsActive) {
			quests[m_Quest].Stop();
		}
		m_Quest = _quest;
		SaveData.currentData.tutorialQuestId = _quest;
		SaveData.currentData.tutorialQuestStep = _step;

		IsActive = _quest < quests.Length;
		if(IsActive) {
			quests[_quest].SetStartIndex(_step);
			quests[_quest].Play();
		}
	}

	public void CleanUp() {
		if(IsActive) {
			quests[m_Quest].Stop();
		}
		IsActive = false;
		m_CanDropOnShelf = false;
		enabled = false;
	}

	public bool IsClickTargetAllowed(IClickTarget _target) {
		TutorialSequenceTask step = GetCurrentStep();
		if(step == null || !step.restrictClickTargets) {
			return true;
		}
		for(int i = 0; i < step.allowedClickTargets.Length; i++) {
			if(step.allowedClickTargets[i] == _target) {
				return true;
			}
		}
		return false;
	}

	public bool IsItemTypeAllowed(AnimalTargetType _type) {
		TutorialSequenceTask step = GetCurrentStep();
		return step == null || !step.restrictItemTypes || Array.IndexOf(step.allowedItemTypes, _type) >= 0;
	}

	public bool CanLeaveBox() {
		TutorialSequenceTask step = GetCurrentStep();
		return step == null || step.canLeaveBox;
	}

	/// <summary>
	/// The step of the running quest that is in state, or null.
	/// </summary>
	private TutorialSequenceTask GetCurrentStep() {
		if(!IsActive) {
			return null;
		}
		Transform quest = quests[m_Quest].transform;
		for(int i = 0; i < quest.childCount; i++) {
			TutorialSequenceTask step = quest.GetChild(i).GetComponent<TutorialSequenceTask>();
			if(step != null && step.IsInState) {
				return step;
			}
		}
		return null;
	}
}
