/*
 * Runs the task components (sequencer, parallel, random, start-index sequencer and reset tasks)
 * against a small hand-built scene and checks how each one enters, advances and finishes. Every
 * task is created on its own GameObject by the Task helper. Highlight gives each button-highlight
 * task an inactive Image, so whether that image is active shows whether the task has been entered.
 * The constructor resets Host before each test, and parallel runs are disabled for the assembly,
 * so the tests take turns on that shared host.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TaskTreeTests {
	/// <summary>
	/// Parents the new object with worldPositionStays false. A null parent leaves it at the scene
	/// root.
	/// </summary>
	private static T Task<T>(GameObject parent, string name) where T : Component {
		GameObject go = new GameObject(name);
		if(parent != null) {
			go.transform.SetParent(parent.transform, false);
		}
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The image starts inactive, so it becomes active only when the task enters. The button is a
	/// fresh one that nothing else in these tests reads.
	/// </summary>
	private static Image Highlight(HighlightButtonTask task) {
		Image highlight = new GameObject("highlight").AddComponent<Image>();
		highlight.gameObject.SetActive(false);
		Example.Set(task, "_button", new GameObject("button").AddComponent<Button>());
		Example.Set(task, "_highlight", highlight);
		return highlight;
	}

	public TaskTreeTests() {
		Host.Reset(Example.TempDir());
	}

	[Fact]
	public void SequencerRunsChildrenInOrderAndSucceedsOneUpdateAfterTheLast() {
		Sequencer seq = Task<Sequencer>(null, "seq");
		List<Image> highlights = new List<Image>();
		for(int i = 0; i < 3; i++) {
			highlights.Add(Highlight(Task<HighlightButtonTask>(seq.gameObject, "step" + i)));
		}
		// The scene is loaded only after every child is attached.
		Host.LoadScene();

		// Play enters the first child at once. Each later UpdateState moves on by one child. Trace
		// with three children: update 1 enters step1, update 2 enters step2, update 3 still
		// reports Running, and update 4 returns Success.
		seq.Play();
		Assert.True(highlights[0].gameObject.activeSelf);
		Assert.False(highlights[1].gameObject.activeSelf);
		Assert.Equal(TaskResult.Running, seq.UpdateState());
		Assert.True(highlights[1].gameObject.activeSelf);
		Assert.Equal(TaskResult.Running, seq.UpdateState());
		Assert.True(highlights[2].gameObject.activeSelf);
		Assert.Equal(TaskResult.Running, seq.UpdateState());
		Assert.Equal(TaskResult.Success, seq.UpdateState());
	}

	[Fact]
	public void ParallelSucceedsWhenNoChildRunsAndRandomRunsOneChild() {
		ParallelTask parallel = Task<ParallelTask>(null, "parallel");
		Sequencer running = Task<Sequencer>(parallel.gameObject, "running");
		Highlight(Task<HighlightButtonTask>(running.gameObject, "a"));
		RandomTask random = Task<RandomTask>(null, "random");
		List<Image> highlights = new List<Image>();
		for(int i = 0; i < 3; i++) {
			highlights.Add(Highlight(Task<HighlightButtonTask>(random.gameObject, "r" + i)));
		}
		Host.LoadScene();

		// The only leaf is one highlight step inside the child sequencer. The first update reports
		// Running and the next reports Success.
		parallel.EnterState();
		Assert.Equal(TaskResult.Running, parallel.UpdateState());
		Assert.Equal(TaskResult.Success, parallel.UpdateState());

		random.EnterState();
		// Exactly one of the three children may be entered, and the random task then succeeds on
		// its first update.
		Assert.Single(highlights.FindAll(h => h.gameObject.activeSelf));
		Assert.Equal(TaskResult.Success, random.UpdateState());
	}

	[Fact]
	public void SequencerWithStartIndexPrefersTheMatchingIdThenARawIndexInRange() {
		SequencerWithStartIndex seq = Task<SequencerWithStartIndex>(null, "quest");
		List<Image> highlights = new List<Image>();
		for(int i = 0; i < 3; i++) {
			TutorialSequenceTask step = Task<TutorialSequenceTask>(seq.gameObject, "step" + i);
			// The step ids are 10, 11 and 12, so no id collides with the raw indexes 0 to 2.
			step.id = 10 + i;
			highlights.Add(Highlight(Task<HighlightButtonTask>(step.gameObject, "h" + i)));
		}
		Host.LoadScene();

		// Start index 12 matches the id of step2, not an index.
		seq.SetStartIndex(12);
		seq.Play();
		Assert.True(highlights[2].gameObject.activeSelf);
		seq.Stop();

		// Start index 1 matches no id, so it is read as the raw index of step1.
		seq.SetStartIndex(1);
		seq.Play();
		Assert.True(highlights[1].gameObject.activeSelf);
		seq.Stop();

		seq.SetStartIndex(7);
		// Index 7 is neither an id nor below the child count of three. The highlight is switched
		// off first so that a state left over from the earlier run cannot pass the check.
		highlights[1].gameObject.SetActive(false);
		seq.Play();
		Assert.True(highlights[1].gameObject.activeSelf);
	}

	[Fact]
	public void ResetResettableTaskUndoesTheResettableTasks() {
		GameObject root = new GameObject("quest");
		HighlightButtonTask highlightTask = Task<HighlightButtonTask>(root, "highlight");
		Image highlight = Highlight(highlightTask);
		SetButtonInteractableTask interactableTask = Task<SetButtonInteractableTask>(root, "interactable");
		Button button = new GameObject("button").AddComponent<Button>();
		Example.Set(interactableTask, "_button", button);
		Example.Set(interactableTask, "_interactable", false);
		AllowTutorialShelfDrop shelfTask = Task<AllowTutorialShelfDrop>(root, "shelf");
		NWOTutorial tutorial = new GameObject("tutorial").AddComponent<NWOTutorial>();
		SequencerWithStartIndex quest = Task<SequencerWithStartIndex>(tutorial.gameObject, "quest");
		Task<TutorialSequenceTask>(quest.gameObject, "step");
		tutorial.quests = new SequencerWithStartIndex[] { quest };
		Example.Set(shelfTask, "_tutorial", tutorial);
		List<ResetResettableTask> resets = new List<ResetResettableTask>();
		// Each reset task is linked to one of the three resettable tasks through its _task field.
		foreach(ResettableTask task in new ResettableTask[] { highlightTask, interactableTask, shelfTask }) {
			ResetResettableTask reset = Task<ResetResettableTask>(root, "reset");
			Example.Set(reset, "_task", task);
			resets.Add(reset);
		}
		Host.LoadScene();
		// With this quest active, shelf drops start out disallowed.
		tutorial.SetQuestActive(0, 0);
		Assert.False(tutorial.CanDropOnShelf);

		highlightTask.EnterState();
		interactableTask.EnterState();
		shelfTask.EnterState();
		Assert.True(highlight.gameObject.activeSelf);
		Assert.False(button.interactable);
		Assert.True(tutorial.CanDropOnShelf);

		resets.ForEach(r => r.EnterState());
		Assert.False(highlight.gameObject.activeSelf);
		// The button starts interactable, and the reset turns it back to true after the task set
		// it to false.
		Assert.True(button.interactable);
		Assert.False(tutorial.CanDropOnShelf);
	}
}
