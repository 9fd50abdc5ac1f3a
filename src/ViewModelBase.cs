/*
 * Base for the screen view models, a singleton per derived type. Each one names its screen and
 * view, refreshes, and handles back. SaveInPrevious defaults to true, and a shared helper plays
 * the tap sound.
 */
namespace FourPics
{
	public abstract class ViewModelBase<VM, V> : Singleton<VM>, IRefreshable, IViewModel where VM : ViewModelBase<VM, V> where V : ViewBase<V>
	{
		public abstract void Refresh();
		public abstract V View { get; }
		public abstract ScreenName ScreenName { get; }
		public abstract void HandleBack();

		public virtual bool SaveInPrevious => true;

		protected void TapSound()
		{
			MediaManager.Instance.PlaySfx(Sfx.CommonTap);
		}
	}
}
