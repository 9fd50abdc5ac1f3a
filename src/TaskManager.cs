/*
 * Builds and serves tasks. Extension methods configure a task's correct, fake and always-shown
 * photo ids in a chain and register the task in the importer's list, which the manager takes as
 * its task list when constructed. GetTask pairs a task with its stored progress, creating and
 * saving fresh progress when none exists. GetPreparedNextTaskForAlbum picks an album's next task
 * by its flow type and marks it as in progress. ProcessSolved moves a task into the solved set,
 * awards coins, saves, and updates the album state.
 */
using System.Linq;
using FourPics.Localization;

namespace FourPics
{
	public static class TaskImporterExtensions
	{
		/// <summary>
		/// Returns the same task so calls can chain; a null array adds nothing.
		/// </summary>
		public static Task Correct(this Task task, params int[] correctPhotoIds)
		{
			if (correctPhotoIds != null)
			{
				foreach (var correctPhotoId in correctPhotoIds)
				{
					task.CorrectPhotoIds.Add(correctPhotoId);
				}
			}

			return task;
		}

		public static Task Fake(this Task task, params int[] fakePhotoIds)
		{
			if (fakePhotoIds != null)
			{
				foreach (var fakePhotoId in fakePhotoIds)
				{
					task.FakePhotoIds.Add(fakePhotoId);
				}
			}

			return task;
		}

		public static Task Always(this Task task, params int[] alwaysPhotoIds)
		{
			if (alwaysPhotoIds != null)
			{
				foreach (var alwaysPhotoId in alwaysPhotoIds)
				{
					task.AlwaysPhotoIds.Add(alwaysPhotoId);
				}
			}

			return task;
		}

		public static void Add(this Task task)
		{
			// Ends a chain by appending the task to the importer's list, with no check for a task
			// already added.
			TaskImporter.ImportedTasks.Add(task);
		}
	}

	public class TaskManager : Singleton<TaskManager>
	{
		public TaskManager()
		{
			// Holds a reference to the importer's list, so tasks added to it later are also seen
			// here.
			_tasks = TaskImporter.ImportedTasks;
		}

		private System.Collections.Generic.List<Task> _tasks { get; set; }

		public void SaveTask(Task task)
		{
			TaskRepository.Instance.SaveTask(task);
		}

		public Task GetTask(int id)
		{
			Task task = null;

			// Linear search by id where the first match wins; an unknown id returns null.
			foreach (var t in _tasks)
			{
				if (t.Id == id)
				{
					task = t;
					break;
				}
			}

			if (task != null)
			{
				// Progress is reloaded from storage on every call, replacing any in-memory
				// progress on the shared task object.
				task.Progress = TaskRepository.Instance.GetTaskProgress(task);
				if (task.Progress == null)
				{
					// With no stored progress, the task is initialized and saved at once.
					task.Initialize();
					task.Save();
				}
			}

			return task;
		}

		public Task GetCurrentTask()
		{
			// we need the current album state
			var currentAlbum = AlbumManager.Instance.GetCurrentAlbum();

			// Cook the task from the progress
			return GetTask(currentAlbum.Progress.CurrentTaskId);
		}

		public Task GetPreparedNextTaskForAlbum(Album album)
		{
			Task task = null;
			var progress = ProgressManager.Instance.GetProgress();
			int? taskId = null;
			// Random flow picks uniformly among the untouched tasks of the album's source,
			// compared case-insensitively, and falls back to skipped ones. Solved and in-progress
			// tasks are excluded.
			if (album.FlowType == AlbumFlowType.Random)
			{
				var tasksNotAttempted = new System.Collections.Generic.List<Task>();
				var tasksSkipped = new System.Collections.Generic.List<Task>();
				foreach (var t in _tasks)
				{
					if (!album.SourceCode.Equals(t.SourceCode, System.StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}

					// 1. skip this one if solved
					if (progress.SolvedTasksIds.Contains(t.Id))
					{
						continue;
					}

					// 2. skip this one if is in progress
					if (progress.SolvingTasksIds.Contains(t.Id))
					{
						continue;
					}

					// 3. add to the collection of skipped if that's the case
					if (progress.SkippedTaskIds.Contains(t.Id))
					{
						tasksSkipped.Add(t);
						continue;
					}

					tasksNotAttempted.Add(t);
				}

				if (tasksNotAttempted.Count > 0)
				{
					// Unity's integer Range excludes the max, so the index stays inside the list.
					taskId = tasksNotAttempted[UnityEngine.Random.Range(0, tasksNotAttempted.Count)].Id;
				}
				else if (tasksSkipped.Count > 0)
				{
					taskId = tasksSkipped[UnityEngine.Random.Range(0, tasksSkipped.Count)].Id;
				}
			}
			// powered flow
			else if (album.FlowType == AlbumFlowType.Powered)
			{
				// The walk goes through the source's tasks in list order, with currentOrder as the
				// position and currentSkip counting the skipped tasks seen so far. It picks the
				// position equal to SolvedTasks plus the skips seen. For example, with SolvedTasks
				// at 2 and one skipped task among the first three, the task at position 3 is
				// picked.
				int currentOrder = 0;
				int currentSkip = 0;

				foreach (var t in _tasks)
				{
					// filter
					if (!t.SourceCode.Equals(album.SourceCode, System.StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}

					// This is a skipped task so we need to take note
					if (progress.SkippedTaskIds.Contains(t.Id))
					{
						currentSkip++;
					}

					// success
					if (album.Progress.SolvedTasks + currentSkip == currentOrder)
					{
						taskId = t.Id;
						break;
					}

					currentOrder++;
				}

				// failsafe - success
				if (!taskId.HasValue)
				{
					foreach (var t in _tasks)
					{
						// filter
						if (!t.SourceCode.Equals(album.SourceCode, System.StringComparison.OrdinalIgnoreCase))
						{
							continue;
						}
						t.Progress = TaskRepository.Instance.GetTaskProgress(t);

						if (!t.IsSolved && progress.SkippedTaskIds.Contains(t.Id))
						{
							taskId = t.Id;
							break;
						}
					}
				}
			}

			// Stays null when neither flow finds a task, for example when every task of the source
			// is solved, or for any other flow type.
			if (taskId.HasValue)
			{
				task = GetTask(taskId.Value);
				// The id is added to the in-progress list only once; that change is made in memory
				// and is not saved here.
				if (!progress.SolvingTasksIds.Contains(task.Id))
				{
					progress.SolvingTasksIds.Add(task.Id);
				}
			}

			return task;
		}

		public void ProcessSolved(Task task)
		{
			var progress = ProgressManager.Instance.GetProgress();

			if (progress.SolvingTasksIds.Contains(task.Id))
			{
				progress.SolvingTasksIds.Remove(task.Id);
			}

			if (!progress.SolvedTasksIds.Contains(task.Id))
			{
				progress.SolvedTasksIds.Add(task.Id);
			}

			// Adds 3 coins on every call, whether or not the id was already in the solved set.
			progress.Coins += 3;
			progress.Save();

			// Progress is saved before the album manager updates, and the album states are then
			// recalculated for the current album code.
			AlbumManager.Instance.ProcessSolvedTask();
			AlbumManager.Instance.ActualizeAlbumStates(progress.CurrentAlbumCode);
		}
	}
}
