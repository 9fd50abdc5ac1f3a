/*
 * Serializable per-task state: the photos with their correctness, selection and lock flags, plus
 * whether the photos-number hint was used. The derived properties combine these flags for display.
 */
namespace FourPics
{
	[System.Serializable]
	public class TaskPhoto
	{
		public int Id;
		public bool IsCorrect;
		public bool Selected;
		public bool Locked;
		public bool CorrectedOut
		{
			get
			{
				return this.IsCorrect && this.Locked;
			}
		}
		public bool FakedOut
		{
			get
			{
				return !this.IsCorrect && this.Locked;
			}
		}

		public UnityEngine.Sprite Sprite
		{
			get
			{
				// Looked up through the resource manager on every read and not cached.
				return ResourceManager.Instance.GetPhoto(this.Id);
			}
		}

		public bool CorrectlySelected
		{
			get
			{
				// True when the selection matches correctness, meaning a correct photo is selected
				// or a wrong one is left unselected.
				return (this.IsCorrect && Selected) || (!this.IsCorrect && !this.Selected);
			}
		}
	}

	[System.Serializable]
	public class TaskProgress
	{
		public bool RevealPhotosNumberHintUsed;
		public System.Collections.Generic.List<TaskPhoto> TaskPhotos;

		public TaskProgress()
		{
			// Starts as an empty list, so a new progress object has no photos.
			TaskPhotos = new System.Collections.Generic.List<TaskPhoto>();
		}
	}
}
