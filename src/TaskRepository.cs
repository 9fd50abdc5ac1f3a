/*
 * Loads and stores each task's progress under a key formatted from the task id, committing after
 * every save.
 */
using Sirenix.OdinInspector;

namespace FourPics
{
	public class TaskRepository : RepositoryBase<TaskRepository>
	{
		private const string TaskProgressKeyFormat = "st2-task-{0}";

		public TaskProgress GetTaskProgress(Task task)
		{
			// TaskManager treats a null result as no stored progress and creates it.
			return Get<TaskProgress>(string.Format(TaskProgressKeyFormat, task.Id));
		}

		public void SaveTask(Task task)
		{
			Save<TaskProgress>(task.Progress, string.Format(TaskProgressKeyFormat, task.Id));
			CommitChanges();
		}
	}
}
