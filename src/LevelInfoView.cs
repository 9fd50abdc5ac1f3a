/*
 * Shows the current task's word and the current album's level label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class LevelInfoView : ViewBase<LevelInfoView>
    {
        public Text LevelNumberText;
        public Text LevelWordText;

        //actions

        public void UpdateTask(Task task)
        {
            LevelWordText.text = task.Content;
        }

        public void UpdateAlbum(Album album)
        {
            LevelNumberText.text = album.CurrentLevelString;
        }
    }
}
